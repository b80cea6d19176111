using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    /// <summary>
    /// Converts a STRING value to a TIME.
    /// </summary>
    [FUNCTION("TIME")]
    static public class STRING_TO_TIME 
    {
        /// <summary>
        /// Processes STRING_TO_TIME function.
        /// </summary>
        /// <param name="IN">The string to convert.</param>
        /// <returns>TIME</returns>
	    unsafe static public UInt32 __Process([VAR_INPUT("STRING", true)] ref IecStringEx IN)
        {

            // The local starts at 0 and its address goes to StringToValue with type TIME, carried
            // here as a 32-bit local.
            UInt32 usV = 0;
	        FWUtils.StringToValue(&usV, 
                                  FWUtils.IecType.TIME, 
                                  ref IN);
            return usV;

        }
    }
}
