using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LINT_TO_UINT]
    [FUNCTION("UINT", IsInline = true)]
    [Obsolete("Please use TO_UINT instead.")]
    public static class LINT_TO_UINT
    {
        // Overrides any function with parameters LINT, UINT
        public static UInt16 __Process([NameVisibleAttribute(false)] [VAR_INPUT("LINT")] Int64 IN) { return 0; }
    }
#pragma warning restore 612
}
