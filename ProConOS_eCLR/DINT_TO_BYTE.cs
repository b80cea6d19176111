using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DINT_TO_BYTE]
    [FUNCTION("BYTE", IsInline = true)]
    [Obsolete("Please use TO_BYTE instead.")]
    public static class DINT_TO_BYTE
    {
        // Overrides any function with parameters DINT, BYTE
        public static byte __Process([VAR_INPUT("DINT")][NameVisibleAttribute(false)] Int32 IN) { return 0; }
    }
#pragma warning restore 612
}
