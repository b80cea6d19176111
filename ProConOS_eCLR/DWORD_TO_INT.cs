using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[DWORD_TO_INT]
    [FUNCTION("INT", IsInline = true)]
    [Obsolete("Please use TO_INT instead.")]
    public static class DWORD_TO_INT
    {
        // Overrides any function with parameters DWORD, INT
        public static Int16 __Process([NameVisibleAttribute(false)] [VAR_INPUT("DWORD")] UInt32 IN) { return 0; }
    }
#pragma warning restore 612
}
