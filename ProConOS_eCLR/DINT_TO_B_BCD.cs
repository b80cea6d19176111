/*
 * Packs a DINT from 0 to 99 into a BCD byte with one digit per nibble, so 42 becomes 0x42, and any
 * other input returns 0xFF.
 */
using Eclr;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
	[FUNCTION("BYTE")]
	public static class DINT_TO_B_BCD
	{
		
		public static byte __Process(
			[VAR_INPUT("DINT"), NameVisible(false)] int IN)
		{
			byte res = 0xFF;

			if ((IN >= 0) && (IN <= 99))
			{
				res = 0;
				byte nIN = (byte)IN;
				sbyte nShift = 0;
				
				do
				{
					res |= (byte)((nIN % 10) << nShift);
					nIN = (byte)(nIN / 10);
					nShift += 4;
				}while(nIN !=0);
			}
            
			return res;
		}
        
	}
}
