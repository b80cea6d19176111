using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DINT_TO_SINT]
    [FUNCTION("SINT", IsInline = true)]
    [Obsolete("Please use TO_SINT instead.")]
    public static class DINT_TO_SINT
    {
        // Overrides any function with parameters DINT, SINT
        public static SByte __Process([VAR_INPUT("DINT")][NameVisibleAttribute(false)] Int32 IN) { return 0; }
    }
#pragma warning restore 612
}
