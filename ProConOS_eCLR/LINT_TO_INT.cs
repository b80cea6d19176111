using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LINT_TO_INT]
    [FUNCTION("INT", IsInline = true)]
    [Obsolete("Please use TO_INT instead.")]
    public static class LINT_TO_INT
    {
        // Overrides any function with parameters LINT, INT
        public static Int16 __Process([VAR_INPUT("LINT")] [NameVisibleAttribute(false)] Int64 IN) { return 0; }
    }
#pragma warning restore 612
}
