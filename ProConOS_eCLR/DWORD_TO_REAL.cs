using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DWORD_TO_REAL]
    [FUNCTION("REAL", IsInline = true)]
    [Obsolete("Please use TO_REAL instead.")]
    public static class DWORD_TO_REAL
    {
        // Overrides any function with parameters DWORD, REAL
        public static float __Process([VAR_INPUT("DWORD")] [NameVisibleAttribute(false)] UInt32 IN) { return (float)0; }
    }
#pragma warning restore 612
}
