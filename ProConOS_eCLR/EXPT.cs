using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    //#INDUSTRIAL FUNC[EXPT]
    [FUNCTION("ANY_REAL", IsInline = true)]
    public static class EXPT
    {
        // Overrides any function with parameters ANY_REAL, ANY_NUM, ANY_NUM
        public static void __Process(ref Any EXPT, [VAR_INPUT("ANY_REAL", true)][NameVisibleAttribute(false)] ref Any IN1, [VAR_INPUT("ANY_NUM", true)][NameVisibleAttribute(false)] ref Any IN2) { /* to be replaced by compiler*/ }
    }
}
