using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[INT_TO_LREAL]
    [FUNCTION("LREAL", IsInline = true)]
    [Obsolete("Please use TO_LREAL instead.")]
    public static class INT_TO_LREAL
    {
        // Overrides any function with parameters INT, LREAL
        public static Double __Process([NameVisibleAttribute(false)] [VAR_INPUT("INT")] Int16 IN) { return 0; }
    }
#pragma warning restore 612
}
