using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
      /// <summary>
      /// Converts a STRING value to a UDINT.
      /// </summary>
      [FUNCTION("UDINT")]
      [System.Obsolete("Please use TO_UDINT instead")]
      static public class STRING_TO_UDINT
      {
          /// <summary>
          /// Processes STRING_TO_UDINT function.
          /// </summary>
          /// <param name="IN">The string to convert.</param>
          /// <returns>UDINT</returns>
    	    unsafe static public UInt32 __Process([VAR_INPUT("STRING", true)] ref IecStringEx IN)
          {

              // The local starts at 0 and its address goes to StringToValue with type UDINT, which
              // must match the 32-bit local.
              UInt32 usV = 0;
    	        FWUtils.StringToValue(&usV, 
                                      FWUtils.IecType.UDINT, 
                                      ref IN);
              return usV;

          }
        
      }
}
