using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[INT_TO_USINT]
    [FUNCTION("USINT", IsInline = true)]
    [Obsolete("Please use TO_USINT instead.")]
    public static class INT_TO_USINT
    {
        // Overrides any function with parameters INT, USINT
        public static Byte __Process([NameVisibleAttribute(false)] [VAR_INPUT("INT")] Int16 IN) { return 0; }
    }
#pragma warning restore 612
}
