/*
 * Declares the inline ASIN function, taking one ANY_REAL input and returning its result through
 * the ref ASIN parameter.
 */
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
    [FUNCTION(("ANY_REAL"), IsInline = true)]
    public static class ASIN{
        public static void __Process(ref Any ASIN,[VAR_INPUT("ANY_REAL", true)]	[NameVisible(false)]	ref Any IN1)
            {
                            
            }
    }
}
