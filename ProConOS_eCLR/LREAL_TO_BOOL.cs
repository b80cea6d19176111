using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[LREAL_TO_BOOL]
    [FUNCTION("BOOL", IsInline = true)]
    [Obsolete("Please use TO_BOOL instead.")]
    public static class LREAL_TO_BOOL
    {
        // Overrides any function with parameters LREAL, BOOL
        public static Boolean __Process([VAR_INPUT("LREAL")] [NameVisibleAttribute(false)] Double IN) { return false; }
    }
#pragma warning restore 612
}
