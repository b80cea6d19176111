/*
 * Decodes a two-digit BCD byte into a LINT and returns -1 when either nibble is above 9.
 */
using System;
using System.Iec61131Lib;						
namespace ProConOS_eCLR 
{
    [FUNCTION(("LINT"))]
    public static class B_BCD_TO_LINT{
        public static Int64 __Process ([VAR_INPUT("BYTE")]	[NameVisible(false)]	Byte IN)
    {
	Int64	   BCD_TO_LINT 	 = -1;	 
	Byte	   intRes	 = 0;	 
	Byte	   intTemp	 = 0;	 
	Byte	   intFactor	 = 1;	 
	while (IN != 0)
	{
		intTemp = (byte)(IN & 0x0F);
		if (intTemp > 9)
		{
			return BCD_TO_LINT ; 
		}
		// The sum stays within a byte, at most 99. For example, 0x30 adds 0 and then 3*10 to give
		// 30.
		intRes	  += (byte)(intTemp * intFactor);
		intFactor *= 10;
		IN       >>= 4;
	}// while
            BCD_TO_LINT = intRes;
	       return BCD_TO_LINT ; 
    }
    } // Class
}
