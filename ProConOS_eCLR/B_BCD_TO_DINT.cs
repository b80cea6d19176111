/*
 * Decodes a two-digit BCD byte into a DINT and returns -1 when either nibble is above 9.
 */
using System;
using System.Iec61131Lib;						
namespace ProConOS_eCLR 
{
    [FUNCTION(("DINT"))]
    public static class B_BCD_TO_DINT{
        public static Int32 __Process ([VAR_INPUT("BYTE")]	[NameVisible(false)]	Byte IN)
    {
	Int32	   BCD_TO_DINT 	 = -1;	 
	Byte	   intRes	 = 0;	 
	Byte	   intTemp	 = 0;	 
	Byte	   intFactor	 = 1;	 

	while (IN != 0)
	{
		intTemp = (Byte)(IN & 0x0F);
		if (intTemp > 9)
		{
			return BCD_TO_DINT ; 
		}
		// Byte arithmetic is enough here because the sum is at most 9 + 9*10 = 99. For example,
		// 0x42 gives 2 + 40 = 42.
		intRes	  += (Byte)(intTemp * intFactor);
		intFactor *= 10;
		IN       >>= 4;
	}// while
                BCD_TO_DINT = intRes;
	return BCD_TO_DINT ; 
    }
    } // Class
}
