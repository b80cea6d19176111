/*
 * Declares the inline multiplication of a TIME value, carried as UInt32, by any numeric IN2. As
 * written, the method body returns 0.
 */
using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
    [FUNCTION(("TIME"), IsInline = true)]
    public static class MUL_TIME{
        public static UInt32 __Process([NameVisible(false)]	[VAR_INPUT("TIME")]UInt32 IN1,[NameVisible(false)]	[VAR_INPUT("ANY_NUM", true)]	ref Any IN2)
            {
                
                // Empty function, rewritten by the compiler at compile-time.
                return 0;
                
            }
    }
}
