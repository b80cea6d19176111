using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[INT_TO_BOOL]
    [FUNCTION("BOOL", IsInline = true)]
    [Obsolete("Please use TO_BOOL instead.")]
    public static class INT_TO_BOOL
    {
        // Overrides any function with parameters INT, BOOL
        public static Boolean __Process([NameVisibleAttribute(false)] [VAR_INPUT("INT")] Int16 IN) { return false; }
    }
#pragma warning restore 612
}
