using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    /// <summary>
    /// Converts a STRING value to a DINT.
    /// </summary>
    [FUNCTION("DINT")]
    [System.Obsolete("Please use TO_DINT instead")]
    static public class STRING_TO_DINT
    {
        /// <summary>
        /// Processes STRING_TO_DINT function.
        /// </summary>
        /// <param name="IN">The string to convert.</param>
        /// <returns>DINT</returns>
	    unsafe static public Int32 __Process([VAR_INPUT("STRING", true)] ref IecStringEx IN)
        {

            // The local starts at 0 and its address goes to StringToValue with type DINT, which
            // must match the 32-bit local.
            Int32 usV = 0;
	        FWUtils.StringToValue(&usV, 
                                  FWUtils.IecType.DINT, 
                                  ref IN);
            return usV;

        }
    }
}
