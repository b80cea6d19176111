using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DWORD_TO_USINT]
    [FUNCTION("USINT", IsInline = true)]
    [Obsolete("Please use TO_USINT instead.")]
    public static class DWORD_TO_USINT
    {
        // Overrides any function with parameters DWORD, USINT
        public static Byte __Process([NameVisibleAttribute(false)] [VAR_INPUT("DWORD")] UInt32 IN) { return 0; }
    }
#pragma warning restore 612
}
