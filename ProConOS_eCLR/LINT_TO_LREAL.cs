using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LINT_TO_LREAL]
    [FUNCTION("LREAL", IsInline = true)]
    [Obsolete("Please use TO_LREAL instead.")]
    public static class LINT_TO_LREAL
    {
        // Overrides any function with parameters LINT, LREAL
        public static Double __Process([NameVisibleAttribute(false)] [VAR_INPUT("LINT")] Int64 IN) { return (Double)0; }
    }
#pragma warning restore 612
}
