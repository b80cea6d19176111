/*
 * Declares the deprecated inline conversion from BOOL to REAL. Obsolete points callers to TO_REAL,
 * and the method body itself returns 0.
 */
using System;

using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    [Obsolete("Please use TO_REAL instead.")]
    [FUNCTION(("REAL"), IsInline = true)]
    public static class BOOL_TO_REAL
    {
        public static Single __Process([VAR_INPUT("BOOL")]	[NameVisibleAttribute(false)]	Boolean IN)
            {
                       
                // Empty function, rewritten by the compiler at compile-time.
                return 0 ;            
            }
    }
}
