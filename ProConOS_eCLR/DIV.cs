using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    //#INDUSTRIAL FUNC[DIV]
    [FUNCTION("ANY_MAGNITUDE", IsInline = true)]
    public static class DIV
    {
        // Overrides any function with parameters ANY_MAGNITUDE, ANY_NUM, ANY_NUM
        public static void __Process(ref Any DIV, [VAR_INPUT("ANY_MAGNITUDE",true)][NameVisibleAttribute(false)] ref Any IN1, [VAR_INPUT("ANY_NUM",true)][NameVisibleAttribute(false)] ref Any IN2) { /* to be replaced by compiler */ }
    }
}
