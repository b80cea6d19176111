using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    //#_OPT FUNC[DINT_TO_TIME]
    [FUNCTION("TIME", IsInline = true)]
    public static class DINT_TO_TIME
    {
        // Overrides any function with parameters DINT, TIME
        public static UInt32 __Process([VAR_INPUT("DINT")] [NameVisibleAttribute(false)] Int32 IN) { return 0; }
    }
}
