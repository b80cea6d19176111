using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[INT_TO_REAL]
    [FUNCTION("REAL", IsInline = true)]
    [Obsolete("Please use TO_REAL instead.")]
    public static class INT_TO_REAL
    {
        // Overrides any function with parameters INT, REAL
        public static float __Process([NameVisibleAttribute(false)] [VAR_INPUT("INT")] Int16 IN) { return 0; }
    }
#pragma warning restore 612
}
