/*
 * Declares the inline ADD function over ANY_MAGNITUDE values, marked Extensible, with inputs IN1
 * and IN2 and the result passed back through ref ADD.
 */
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
    [FUNCTION("ANY_MAGNITUDE", IsInline = true),Extensible(true)]
    public static class ADD{
        public static void __Process(ref Any ADD,[VAR_INPUT("ANY_MAGNITUDE", true)]	[NameVisible(false)]	ref Any IN1,[VAR_INPUT("ANY_MAGNITUDE", true)]	[NameVisible(false)]	ref Any IN2)
            {
                
            }
    }
}
