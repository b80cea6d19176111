/*
 * Declares the inline, Extensible AND over ANY_BIT inputs IN1 and IN2, and returns the result
 * through ref AND.
 */
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
    [FUNCTION(("ANY_BIT"), IsInline = true), Extensible(true)]
    public static class AND{
        public static void __Process(ref Any AND,[NameVisible(false)]	[VAR_INPUT("ANY_BIT", true)]	ref Any IN1,[VAR_INPUT("ANY_BIT", true)]	[NameVisible(false)]	ref Any IN2)
            {
                
            }
    }
}
