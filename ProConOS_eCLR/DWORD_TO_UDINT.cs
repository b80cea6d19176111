using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DWORD_TO_UDINT]
    [FUNCTION("UDINT", IsInline = true)]
    [Obsolete("Please use TO_UDINT instead.")]
    public static class DWORD_TO_UDINT
    {
        // Overrides any function with parameters DWORD, UDINT
        public static UInt32 __Process([NameVisibleAttribute(false)] [VAR_INPUT("DWORD")] UInt32 IN) { return 0; }
    }
#pragma warning restore 612
}
