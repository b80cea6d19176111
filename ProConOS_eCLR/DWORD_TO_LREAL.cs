using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DWORD_TO_LREAL]
    [FUNCTION("LREAL", IsInline = true)]
    [Obsolete("Please use TO_LREAL instead.")]
    public static class DWORD_TO_LREAL
    {
        // Overrides any function with parameters DWORD, LREAL
        public static Double __Process([NameVisibleAttribute(false)] [VAR_INPUT("DWORD")] UInt32 IN) { return (Double)0; }
    }
#pragma warning restore 612
}
