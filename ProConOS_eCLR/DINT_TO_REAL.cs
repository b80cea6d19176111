using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DINT_TO_REAL]
    [FUNCTION("REAL", IsInline = true)]
    [Obsolete("Please use TO_REAL instead.")]
    public static class DINT_TO_REAL
    {
        // Overrides any function with parameters DINT, REAL
        public static float __Process([VAR_INPUT("DINT")][NameVisibleAttribute(false)] Int32 IN) { return (float)0; }
    }
#pragma warning restore 612
}
