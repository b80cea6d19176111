using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LINT_TO_SINT]
    [FUNCTION("SINT", IsInline = true)]
    [Obsolete("Please use TO_SINT instead.")]
    public static class LINT_TO_SINT
    {
        // Overrides any function with parameters LINT, SINT
        public static SByte __Process([NameVisibleAttribute(false)] [VAR_INPUT("LINT")] Int64 IN) { return 0; }
    }
#pragma warning restore 612
}
