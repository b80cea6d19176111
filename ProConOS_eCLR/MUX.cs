/*
 * Declares the inline, Extensible MUX function over ANY_ELEMENTARY values, with inputs K, IN0 and
 * IN1, and returns the result through ref MUX.
 */
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
    [FUNCTION("ANY_ELEMENTARY", IsInline = true), Extensible(true)]
    public static class MUX{
        public static void __Process(ref Any MUX, [VAR_INPUT("ANY_ELEMENTARY", true)] ref Any K, [VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisible(false)]	ref Any IN0, [VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisible(false)]	ref Any IN1)
            {
                               
                
            }
    }
}
