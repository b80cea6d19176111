using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LINT_TO_USINT]
    [FUNCTION("USINT", IsInline = true)]
    [Obsolete("Please use TO_USINT instead.")]
    public static class LINT_TO_USINT
    {
        // Overrides any function with parameters LINT, USINT
        public static Byte __Process([VAR_INPUT("LINT")] [NameVisibleAttribute(false)] Int64 IN) { return 0; }
    }
#pragma warning restore 612
}
