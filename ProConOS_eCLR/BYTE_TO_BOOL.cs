/*
 * Declares the deprecated inline BYTE-to-BOOL conversion. Obsolete points callers to TO_BOOL, and
 * the method body itself returns false.
 */
using System;

using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    [Obsolete("Please use TO_BOOL instead.")]
    [FUNCTION(("BOOL"), IsInline = true)]
    public static class BYTE_TO_BOOL
    {
        public static Boolean __Process([VAR_INPUT("BYTE")]	[NameVisibleAttribute(false)]	Byte IN)
            {
                      
                // Empty function, rewritten by the compiler at compile-time.
                return false ; 
		  
            }
    }
}
