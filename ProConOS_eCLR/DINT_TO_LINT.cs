using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DINT_TO_LINT]
    [FUNCTION("LINT", IsInline = true)]
    [Obsolete("Please use TO_LINT instead.")]
    public static class DINT_TO_LINT
    {
        // Overrides any function with parameters DINT, LINT
        public static Int64 __Process([VAR_INPUT("DINT")] [NameVisibleAttribute(false)] Int32 IN) { return 0; }
    }
#pragma warning restore 612
}
