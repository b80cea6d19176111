using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DINT_TO_LREAL]
    [FUNCTION("LREAL", IsInline = true)]
    [Obsolete("Please use TO_LREAL instead.")]
    public static class DINT_TO_LREAL
    {
        // Overrides any function with parameters DINT, LREAL
        public static Double __Process([NameVisibleAttribute(false)] [VAR_INPUT("DINT")] Int32 IN) { return (Double)0; }
    }
#pragma warning restore 612
}
