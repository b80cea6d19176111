/*
 * Declares the deprecated inline conversion from BOOL to LWORD. Obsolete points callers to
 * TO_LWORD, and the method body itself returns 0.
 */
using System;

using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    [Obsolete("Please use TO_LWORD instead.")]
    [FUNCTION(("LWORD"), IsInline = true)]
    public static class BOOL_TO_LWORD
    {
        public static UInt64 __Process([VAR_INPUT("BOOL")]	[NameVisibleAttribute(false)]	Boolean IN)
            {
                       
                // Empty function, rewritten by the compiler at compile-time.
                return 0 ;            
            }
    }
}
