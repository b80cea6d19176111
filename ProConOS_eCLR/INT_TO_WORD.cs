using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[INT_TO_WORD]
    [FUNCTION("WORD", IsInline = true)]
    [Obsolete("Please use TO_WORD instead.")]
    public static class INT_TO_WORD
    {
        // Overrides any function with parameters INT, WORD
        public static UInt16 __Process([NameVisibleAttribute(false)] [VAR_INPUT("INT")] Int16 IN) { return 0; }
    }
#pragma warning restore 612
}
