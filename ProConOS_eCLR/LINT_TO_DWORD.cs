using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LINT_TO_DWORD]
    [FUNCTION("DWORD", IsInline = true)]
    [Obsolete("Please use TO_DWORD instead.")]
    public static class LINT_TO_DWORD
    {
        // Overrides any function with parameters LINT, DWORD
        public static UInt32 __Process([VAR_INPUT("LINT")] [NameVisibleAttribute(false)] Int64 IN) { return 0; }
    }
#pragma warning restore 612
}
