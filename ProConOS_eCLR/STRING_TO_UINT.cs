using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    /// <summary>
    /// Converts a STRING value to a UINT.
    /// </summary>
    [FUNCTION("UINT")]
    [System.Obsolete("Please use TO_UINT instead")]
    static public class STRING_TO_UINT
    {
         /// <summary>
         /// Processes STRING_TO_UINT function.
         /// </summary>
         /// <param name="IN">The string to convert.</param>
         /// <returns>UINT</returns>
	    unsafe static public UInt16 __Process([VAR_INPUT("STRING", true)] ref IecStringEx IN)
        {

            // The local starts at 0 and its address goes to StringToValue with type UINT, which
            // must match the 16-bit local.
            UInt16 usV = 0;
	        FWUtils.StringToValue(&usV, 
                                  FWUtils.IecType.UINT, 
                                  ref IN);
            return usV;

        }
     
    }
}
