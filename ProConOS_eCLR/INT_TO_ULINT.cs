using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[INT_TO_ULINT]
    [FUNCTION("ULINT", IsInline = true)]
    [Obsolete("Please use TO_ULINT instead.")]
    public static class INT_TO_ULINT
    {
        // Overrides any function with parameters INT, ULINT
        public static UInt64 __Process([NameVisibleAttribute(false)] [VAR_INPUT("INT")] Int16 IN) { return 0; }
    }
#pragma warning restore 612
}
