using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LREAL_TO_UDINT]
    [FUNCTION("UDINT", IsInline = true)]
    [Obsolete("Please use TO_UDINT instead.")]
    public static class LREAL_TO_UDINT
    {
        // Overrides any function with parameters LREAL, UDINT
        public static UInt32 __Process([VAR_INPUT("LREAL")] [NameVisibleAttribute(false)] Double IN) { return 0; }
    }
#pragma warning restore 612
}
