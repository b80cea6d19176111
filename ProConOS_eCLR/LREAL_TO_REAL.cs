using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LREAL_TO_REAL]
    [FUNCTION("REAL", IsInline = true)]
    [Obsolete("Please use TO_REAL instead.")]
    public static class LREAL_TO_REAL
    {
        // Overrides any function with parameters LREAL, REAL
        public static float __Process([VAR_INPUT("LREAL")] [NameVisibleAttribute(false)] Double IN) { return 0; }
    }
#pragma warning restore 612
}
