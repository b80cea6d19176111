using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    /// <summary>
    /// Converts a STRING value to a WORD.
    /// </summary>
    [FUNCTION("WORD")]
    [System.Obsolete("Please use TO_WORD instead")]
    static public class STRING_TO_WORD
    {
        /// <summary>
        /// Processes STRING_TO_WORD function.
        /// </summary>
        /// <param name="IN">The string to convert.</param>
        /// <returns>WORD</returns>
        unsafe static public UInt16 __Process([VAR_INPUT("STRING", true)] ref IecStringEx IN)
        {

            // The local starts at 0 and its address goes to StringToValue with type WORD, which
            // must match the 16-bit local.
            UInt16 usV= 0;
	        FWUtils.StringToValue(&usV, 
                                  FWUtils.IecType.WORD, 
                                  ref IN);
            return usV;

        }
    }
}
