using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LINT_TO_WORD]
    [FUNCTION("WORD", IsInline = true)]
    [Obsolete("Please use TO_WORD instead.")]
    public static class LINT_TO_WORD
    {
        // Overrides any function with parameters LINT, WORD
        public static UInt16 __Process([VAR_INPUT("LINT")] [NameVisibleAttribute(false)] Int64 IN) { return 0; }
    }
#pragma warning restore 612
}
