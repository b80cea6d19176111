using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    /// <summary>
    /// Converts a STRING value to a SINT.
    /// </summary>
    [FUNCTION("SINT")]
    [System.Obsolete("Please use TO_SINT instead")]
    static public class STRING_TO_SINT
    {
        /// <summary>
        /// Processes STRING_TO_SINT function.
        /// </summary>
        /// <param name="IN">The string to convert.</param>
        /// <returns>SINT</returns>
	    unsafe static public SByte __Process([VAR_INPUT("STRING", true)] ref IecStringEx IN)
        {

            // The local starts at 0 and its address goes to StringToValue with type SINT, which
            // must match the one-byte local.
            SByte usV = 0;
	        FWUtils.StringToValue(&usV, 
                                  FWUtils.IecType.SINT, 
                                  ref IN);
            return usV;

        }
	}
}
