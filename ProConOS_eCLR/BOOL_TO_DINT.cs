/*
 * Declares the deprecated inline BOOL-to-DINT conversion. Obsolete points callers to TO_DINT, and
 * the method body itself returns 0.
 */
using System;

using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    [Obsolete("Please use TO_DINT instead.")]
    [FUNCTION(("DINT"), IsInline = true)]
    public static class BOOL_TO_DINT
    {
        public static Int32 __Process([VAR_INPUT("BOOL")]	[NameVisibleAttribute(false)]	Boolean IN)
            {
                           
                // Empty function, rewritten by the compiler at compile-time.
                return 0; 
		    
            }
    }
}
