using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    //#_OPT FUNC[INT_TO_DWORD]
    [FUNCTION("DWORD", IsInline = true)]
    [Obsolete("Please use TO_DWORD instead.")]
    public static class INT_TO_DWORD
    {
        // Overrides any function with parameters INT, DWORD
        public static UInt32 __Process([NameVisibleAttribute(false)] [VAR_INPUT("INT")] Int16 IN) { return 0; }
    }
#pragma warning restore 612
}
