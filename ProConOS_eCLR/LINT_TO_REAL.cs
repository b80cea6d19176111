using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LINT_TO_REAL]
    [FUNCTION("REAL", IsInline = true)]
    [Obsolete("Please use TO_REAL instead.")]
    public static class LINT_TO_REAL
    {
        // Overrides any function with parameters LINT, REAL
        public static float __Process([VAR_INPUT("LINT")] [NameVisibleAttribute(false)] Int64 IN) { return 0; }
    }
#pragma warning restore 612
}
