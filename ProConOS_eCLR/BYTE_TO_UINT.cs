/*
 * Declares the deprecated inline BYTE-to-UINT conversion. Obsolete points callers to TO_UINT, and
 * the method body itself returns 0.
 */
using System;

using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    [Obsolete("Please use TO_UINT instead.")]
    [FUNCTION(("UINT"), IsInline = true)]
    public static class BYTE_TO_UINT
    {
        public static UInt16 __Process([VAR_INPUT("BYTE")]	[NameVisibleAttribute(false)]	Byte IN)
            {
                       
                // Empty function, rewritten by the compiler at compile-time.
                return 0 ; 
		   
            }
    }
}
