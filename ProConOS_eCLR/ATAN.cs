/*
 * Declares the inline ATAN function, taking one ANY_REAL input and returning its result through
 * the ref ATAN parameter.
 */
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
    [FUNCTION(("ANY_REAL"), IsInline = true)]
    public static class ATAN{
        public static void __Process(ref Any ATAN,[NameVisible(false)]	[VAR_INPUT("ANY_REAL", true)]	ref Any IN1)
            {
                           
            }
    }
}
