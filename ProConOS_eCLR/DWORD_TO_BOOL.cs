using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DWORD_TO_BOOL]
    [FUNCTION("BOOL", IsInline = true)]
    [Obsolete("Please use TO_BOOL instead.")]
    public static class DWORD_TO_BOOL
    {
        // Overrides any function with parameters DWORD, BOOL
        public static bool __Process([NameVisibleAttribute(false)] [VAR_INPUT("DWORD")] UInt32 IN) { return false; }
    }
#pragma warning restore 612
}
