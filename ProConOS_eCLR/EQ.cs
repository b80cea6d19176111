using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    //#INDUSTRIAL FUNC[EQ]  
    [FUNCTION("BOOL", IsInline = true)]
    [Extensible(true)]
    public static class EQ
    {
        // Overrides any function with parameters ANY_ELEMENTARY, ANY_ELEMENTARY
        public static bool __Process([VAR_INPUT("ANY_ELEMENTARY", true)][NameVisibleAttribute(false)]ref Any IN1, [VAR_INPUT("ANY_ELEMENTARY", true)][NameVisibleAttribute(false)]ref Any IN2) { return false; }
    }
}
