/*
 * Decodes a two-digit BCD byte into a SINT and returns -1 when either nibble is above 9.
 */
using System;
using System.Iec61131Lib;						
namespace ProConOS_eCLR 
{
    [FUNCTION(("SINT"))]
    public static class B_BCD_TO_SINT{
        public static SByte __Process ([NameVisible(false)]	[VAR_INPUT("BYTE")]	Byte IN)
    {
	SByte	   BCD_TO_SINT 	 = -1;	 
	Byte	   intRes	 = 0;	 
	Byte	   intTemp	 = 0;	 
	Byte	   intFactor	 = 1;	 

	while (IN != 0)
	{
		intTemp = (Byte)(IN & 0x0F);
		if (intTemp > 9)
		{
			return BCD_TO_SINT ; 
		}
		intRes	  += (Byte)(intTemp * intFactor);
		intFactor *= 10;
		IN       >>= 4;
	}// while
                // The largest result is 99, which fits in SByte, so the cast keeps the value. For
                // example, 0x99 gives 99.
                BCD_TO_SINT = (SByte)intRes;
	                    return BCD_TO_SINT ; 
    } // Method
    } // Class
}
