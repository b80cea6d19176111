using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LREAL_TO_DINT]
    [FUNCTION("DINT", IsInline = true)]
    [Obsolete("Please use TO_DINT instead.")]
    public static class LREAL_TO_DINT
    {
        // Overrides any function with parameters LREAL, DINT
        public static Int32 __Process([NameVisibleAttribute(false)] [VAR_INPUT("LREAL")] Double IN) { return 0; }
    }
#pragma warning restore 612
}
