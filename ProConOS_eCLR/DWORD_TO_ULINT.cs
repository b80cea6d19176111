using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DWORD_TO_ULINT]
    [FUNCTION("ULINT", IsInline = true)]
    [Obsolete("Please use TO_ULINT instead.")]
    public static class DWORD_TO_ULINT
    {
        // Overrides any function with parameters DWORD, ULINT
        public static UInt64 __Process([VAR_INPUT("DWORD")] [NameVisibleAttribute(false)] UInt32 IN) { return 0; }
    }
#pragma warning restore 612
}
