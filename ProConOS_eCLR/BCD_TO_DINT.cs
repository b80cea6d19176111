/*
 * Decodes a packed BCD DWORD into a DINT, one decimal digit per 4-bit nibble, starting from the
 * least significant nibble.
 */
using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
    [FUNCTION(("DINT"))]
    public static class BCD_TO_DINT{
        public static Int32 __Process ([NameVisible(false)]	[VAR_INPUT("DWORD")]	UInt32 IN)
            {
                // -1 is the error result, because a valid decode is never negative. IN = 0 skips
                // the loop and returns 0.
                Int32	   BCD_TO_DINT 	 = -1;	 
            UInt32	   intRes	 = 0;	 
            UInt32	   intTemp	 = 0;	 
            UInt32	   intFactor	 = 1;	 
            
            while (IN != 0)
            {
                intTemp = IN & 0x0F;
                if (intTemp > 9)
                {
                    return BCD_TO_DINT ; 
                }
                // Example: 0x1234 adds 4*1, 3*10, 2*100 and 1*1000 to give 1234.
                intRes	  += intTemp * intFactor;
                intFactor *= 10;
                IN       >>= 4;
            }// while

            if (intRes > Int32.MaxValue)
            {
                return BCD_TO_DINT ; 
            }
            else
            {
                BCD_TO_DINT  = (Int32)intRes;
            }// if
                return BCD_TO_DINT ; 
            }
    }
}
