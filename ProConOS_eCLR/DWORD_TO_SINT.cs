using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DWORD_TO_SINT]
    [FUNCTION("SINT", IsInline = true)]
    [Obsolete("Please use TO_SINT instead.")]
    public static class DWORD_TO_SINT
    {
        // Overrides any function with parameters DWORD, SINT
        public static SByte __Process([NameVisibleAttribute(false)] [VAR_INPUT("DWORD")] UInt32 IN) { return 0; }
    }
#pragma warning restore 612
}
