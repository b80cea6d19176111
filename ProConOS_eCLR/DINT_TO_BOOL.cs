using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DINT_TO_BOOL]
    [FUNCTION("BOOL", IsInline = true)]
    [Obsolete("Please use TO_BOOL instead.")]
    public static class DINT_TO_BOOL
    {
        // Overrides any function with parameters DINT, BOOL
        public static bool __Process([VAR_INPUT("DINT")] [NameVisibleAttribute(false)] Int32 IN) { return false; }
    }
#pragma warning restore 612
}
