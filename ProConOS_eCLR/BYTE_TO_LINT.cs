/*
 * Declares the deprecated inline BYTE-to-LINT conversion. Obsolete points callers to TO_LINT, and
 * the method body itself returns 0.
 */
using System;

using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    [Obsolete("Please use TO_LINT instead.")]
    [FUNCTION(("LINT"), IsInline = true)]
    public static class BYTE_TO_LINT
    {
        public static Int64 __Process([VAR_INPUT("BYTE")]	[NameVisibleAttribute(false)]	Byte IN)
            {
                       
                // Empty function, rewritten by the compiler at compile-time.
                return 0 ; 
		   
            }
    }
}
