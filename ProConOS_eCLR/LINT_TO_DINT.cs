using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LINT_TO_DINT]
    [FUNCTION("DINT", IsInline = true)]
    [Obsolete("Please use TO_DINT instead.")]
    public static class LINT_TO_DINT
    {
        // Overrides any function with parameters LINT, DINT
        public static Int32 __Process([VAR_INPUT("LINT")] [NameVisibleAttribute(false)] Int64 IN) { return 0; }
    }
#pragma warning restore 612
}
