using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[INT_TO_BYTE]
    [FUNCTION("BYTE", IsInline = true)]
    [Obsolete("Please use TO_BYTE instead.")]
    public static class INT_TO_BYTE
    {
        // Overrides any function with parameters INT, BYTE
        public static byte __Process([NameVisibleAttribute(false)] [VAR_INPUT("INT")] Int16 IN) { return 0; }
    }
#pragma warning restore 612
}
