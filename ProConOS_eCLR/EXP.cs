using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    //#INDUSTRIAL FUNC[EXP]
    [FUNCTION("ANY_REAL", IsInline = true)]
    public static class EXP
    {
        // Overrides any function with parameters ANY_REAL, ANY_REAL
        public static void __Process(ref Any EXP, [VAR_INPUT("ANY_REAL", true)] [NameVisibleAttribute(false)] ref Any IN1) { /* to be replaced by compiler*/ }
    }
}
