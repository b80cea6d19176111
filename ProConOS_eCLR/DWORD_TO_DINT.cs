using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DWORD_TO_DINT]
    [FUNCTION("DINT", IsInline = true)]
    [Obsolete("Please use TO_DINT instead.")]
    public static class DWORD_TO_DINT
    {
        // Overrides any function with parameters DWORD, DINT
        public static Int32 __Process([VAR_INPUT("DWORD")] [NameVisibleAttribute(false)] UInt32 IN) { return 0; }
    }
#pragma warning restore 612
}
