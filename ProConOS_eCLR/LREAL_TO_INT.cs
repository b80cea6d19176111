using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LREAL_TO_INT]
    [FUNCTION("INT", IsInline = true)]
    [Obsolete("Please use TO_INT instead.")]
    public static class LREAL_TO_INT
    {
        // Overrides any function with parameters LREAL, INT
        public static Int16 __Process([VAR_INPUT("LREAL")] [NameVisibleAttribute(false)] Double IN) { return 0; }
    }
#pragma warning restore 612
}
