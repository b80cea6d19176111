using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LREAL_TO_LINT]
    [FUNCTION("LINT", IsInline = true)]
    [Obsolete("Please use TO_LINT instead.")]
    public static class LREAL_TO_LINT
    {
        // Overrides any function with parameters LREAL, LINT
        public static Int64 __Process([VAR_INPUT("LREAL")] [NameVisibleAttribute(false)] Double IN) { return 0; }
    }
#pragma warning restore 612
}
