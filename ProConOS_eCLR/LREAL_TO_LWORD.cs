using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LREAL_TO_LWORD]
    [FUNCTION("LWORD", IsInline = true)]
    [Obsolete("Please use TO_LWORD instead.")]
    public static class LREAL_TO_LWORD
    {
        // Overrides any function with parameters LREAL, LWORD
        public static UInt64 __Process([NameVisibleAttribute(false)] [VAR_INPUT("LREAL")] Double IN) { return 0; }
    }
#pragma warning restore 612
}
