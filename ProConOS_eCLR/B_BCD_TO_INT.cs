/*
 * Decodes a two-digit BCD byte into an INT and returns -1 when either nibble is above 9.
 */
using System;
using System.Iec61131Lib;						
namespace ProConOS_eCLR 
{
    [FUNCTION(("INT"))]
    public static class B_BCD_TO_INT{
        public static Int16 __Process ([VAR_INPUT("BYTE")]	[NameVisible(false)]	Byte IN)
    {
	Int16	   BCD_TO_INT 	 = -1;	 
	Byte	   intRes	 = 0;	 
	Byte	   intTemp	 = 0;	 
	Byte	   intFactor	 = 1;	 

	while (IN != 0)
	{
		intTemp = (Byte)(IN & 0x0F);
		if (intTemp > 9)
		{
			return BCD_TO_INT ; 
		}
		// The sum stays within a byte, at most 99. For example, 0x57 adds 7*1 and then 5*10 to
		// give 57.
		intRes	  += (Byte)(intTemp * intFactor);
		intFactor *= 10;
		IN       >>= 4;
	}// while
                BCD_TO_INT = intRes;
	return BCD_TO_INT ; 
    } // Method
    } // Class
}
