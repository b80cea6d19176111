using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DWORD_TO_BYTE]
    [FUNCTION("BYTE", IsInline = true)]
    [Obsolete("Please use TO_BYTE instead.")]
    public static class DWORD_TO_BYTE
    {
        // Overrides any function with parameters DWORD, BYTE
        public static byte __Process([VAR_INPUT("DWORD")] [NameVisibleAttribute(false)] UInt32 IN) { return 0; }
    }
#pragma warning restore 612
}
