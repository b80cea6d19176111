using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LREAL_TO_BYTE]
    [FUNCTION("BYTE", IsInline = true)]
    [Obsolete("Please use TO_BYTE instead.")]
    public static class LREAL_TO_BYTE
    {
        // Overrides any function with parameters LREAL, BYTE
        public static Byte __Process([NameVisibleAttribute(false)] [VAR_INPUT("LREAL")] Double IN) { return 0; }
    }
#pragma warning restore 612
}
