using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    //#INDUSTRIAL FUNC[LE] 
    [FUNCTION("BOOL", IsInline = true)]
    [Extensible(true)]
    public static class LE
	{
        // Overrides any function with parameters ANY_ELEMENTARY, ANY_ELEMENTARY returning BOOL
        public static bool __Process([NameVisibleAttribute(false)] [VAR_INPUT("ANY_ELEMENTARY", true)] ref Any IN1, [NameVisibleAttribute(false)] [VAR_INPUT("ANY_ELEMENTARY", true)] ref Any IN2) { return false; }
	}
}
