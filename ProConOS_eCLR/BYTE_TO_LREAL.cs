/*
 * Declares the deprecated inline BYTE-to-LREAL conversion. Obsolete points callers to TO_LREAL,
 * and the method body itself returns 0.
 */
using System;

using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    [Obsolete("Please use TO_LREAL instead.")]
    [FUNCTION(("LREAL"), IsInline = true)]
    public static class BYTE_TO_LREAL
    {
        public static Double __Process([VAR_INPUT("BYTE")]	[NameVisibleAttribute(false)]	Byte IN)
            {
                       
                // Empty function, rewritten by the compiler at compile-time.
                return 0 ; 
		   
            }
    }
}
