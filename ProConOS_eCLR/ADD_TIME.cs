/*
 * Declares the inline addition of two TIME values carried as UInt32. As written, the method body
 * returns 0 whatever the inputs are.
 */
using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
    [FUNCTION(("TIME"), IsInline = true)]
    public static class ADD_TIME{
        public static UInt32 __Process([VAR_INPUT("TIME")]	[NameVisible(false)]	UInt32 IN1,[NameVisible(false)]	[VAR_INPUT("TIME")]	UInt32 IN2)
            {
                UInt32 ADD_TIME = 0;
                
                // Empty function, rewritten by the compiler at compile-time.
                
                return ADD_TIME;
                
                
            }
    }
}
