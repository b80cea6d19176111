/*
 * Declares the inline ACOS function, taking one ANY_REAL input and returning its result through
 * the ref ACOS parameter.
 */
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
    [FUNCTION(("ANY_REAL"), IsInline = true)]
    public static class ACOS{
        public static void __Process(ref Any ACOS,[VAR_INPUT("ANY_REAL", true)]	[NameVisible(false)]	ref Any IN1)
            {
                       
            }
    }
}
