/*
 * Declares the inline TIME addition under the name ADD_T_T. It is marked Obsolete in favour of
 * ADD_TIME, and its body returns 0 as written.
 */
using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
    [Obsolete("Please use ADD_TIME instead.")]    
    [FUNCTION("TIME", IsInline = true)]
    public static class ADD_T_T{
        public static UInt32 __Process([VAR_INPUT("TIME")]	[NameVisible(false)]	UInt32 IN1,[NameVisible(false)]	[VAR_INPUT("TIME")]	UInt32 IN2)
            {
                UInt32 ADD_T_T = 0;
            
                // Empty function, rewritten by the compiler at compile-time.
            
            return ADD_T_T ; 
            }
    }
}
