using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    //#INDUSTRIAL FUNC[GT]  
    [FUNCTION("BOOL", IsInline = true)]
    [Extensible(true)]
    public static class GT
    {
        // Overrides any function with parameters ANY_ELEMENTARY, ANY_ELEMENTARY returning BOOL
        public static bool __Process([VAR_INPUT("ANY_ELEMENTARY", true)][NameVisibleAttribute(false)] ref Any IN1, [VAR_INPUT("ANY_ELEMENTARY", true)][NameVisibleAttribute(false)] ref Any IN2) { return false; }
    }
}
