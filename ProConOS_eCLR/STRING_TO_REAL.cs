using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
   /// <summary>
   /// Converts a STRING value to a REAL.
   /// </summary>
   [FUNCTION("REAL")]
   [System.Obsolete("Please use TO_REAL instead")]
   static public class STRING_TO_REAL
   {
       /// <summary>
       /// Processes STRING_TO_REAL function.
       /// </summary>
       /// <param name="IN">The string to convert.</param>
       /// <returns>REAL</returns>
	    unsafe static public Single __Process([VAR_INPUT("STRING", true)] ref IecStringEx IN)
        {

            // The local starts at 0 and its address goes to StringToValue with type REAL, which
            // must match the Single local.
            Single usV = 0;
	        FWUtils.StringToValue(&usV, 
                                  FWUtils.IecType.REAL, 
                                  ref IN);
            return usV;

        }
	}
}
