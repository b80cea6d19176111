using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    /// <summary>
    /// Converts a STRING value to a BYTE.
    /// </summary>
    [FUNCTION("BYTE")]
    [System.Obsolete("Please use TO_BYTE instead")]
    static public class STRING_TO_BYTE
	{
        /// <summary>
        /// Processes STRING_TO_BYTE function.
        /// </summary>
        /// <param name="IN">The string to convert.</param>
        /// <returns>BYTE.</returns>
	    unsafe static public Byte __Process([VAR_INPUT("STRING", true)] ref IecStringEx IN)
        {

            // The local starts at 0 and its address goes to StringToValue with type BYTE, which
            // must match the one-byte local.
            Byte usV= 0;
	        FWUtils.StringToValue(&usV, 
                                  FWUtils.IecType.BYTE, 
                                  ref IN);
            return usV;
        }
	}
}
