using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    /// <summary>
    /// Converts a STRING value to a USINT.
    /// </summary>
    [FUNCTION("USINT")]
    [System.Obsolete("Please use TO_USINT instead")]
    static public class STRING_TO_USINT
    {
        /// <summary>
        /// Processes STRING_TO_USINT function.
        /// </summary>
        /// <param name="IN">The string to convert.</param>
        /// <returns>USINT</returns>
	    unsafe static public Byte __Process([VAR_INPUT("STRING", true)] ref IecStringEx IN)
        {

            // The local starts at 0 and its address goes to StringToValue with type USINT, which
            // must match the one-byte local.
            Byte usV= 0;
	        FWUtils.StringToValue(&usV, 
                                  FWUtils.IecType.USINT, 
                                  ref IN);
            return usV;

        }

    }
}
