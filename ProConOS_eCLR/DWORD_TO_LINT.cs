using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DWORD_TO_LINT]
    [FUNCTION("LINT", IsInline = true)]
    [Obsolete("Please use TO_LINT instead.")]
    public static class DWORD_TO_LINT
    {
        // Overrides any function with parameters DWORD, LINT
        public static Int64 __Process([NameVisibleAttribute(false)] [VAR_INPUT("DWORD")] UInt32 IN) { return 0; }
    }
#pragma warning restore 612
}
