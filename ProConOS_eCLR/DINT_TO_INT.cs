using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DINT_TO_INT]
    [FUNCTION("INT", IsInline = true)]
    [Obsolete("Please use TO_INT instead.")]
    public static class DINT_TO_INT
    {
        // Overrides any function with parameters DINT, INT
        public static Int16 __Process([VAR_INPUT("DINT")][NameVisibleAttribute(false)] Int32 IN) { return 0; }
    }
#pragma warning restore 612
}
