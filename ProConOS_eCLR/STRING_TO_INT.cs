using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    /// <summary>
    /// Converts a STRING value to a INT.
    /// </summary>
    [FUNCTION("INT")]
    [System.Obsolete("Please use TO_INT instead")]
    static public class STRING_TO_INT 
    {
        /// <summary>
        /// Processes STRING_TO_INT function.
        /// </summary>
        /// <param name="IN">The string to convert.</param>
        /// <returns>INT</returns>
	    unsafe static public Int16 __Process([VAR_INPUT("STRING", true)] ref IecStringEx IN)
        {

            // The local starts at 0 and its address goes to StringToValue with type INT, which
            // must match the 16-bit local.
            Int16 usV = 0;
	        FWUtils.StringToValue(&usV, 
                                  FWUtils.IecType.INT, 
                                  ref IN);
            return usV;

        }
    }
}
