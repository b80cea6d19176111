/*
 * Packs a LINT from 0 to 9999 into a BCD WORD with one digit per nibble, so 9999 becomes 0x9999,
 * and any other input returns 0xFFFF.
 */
using Eclr;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
	[FUNCTION("WORD")]
	public static class LINT_TO_W_BCD
	{
		
		public static ushort __Process(
			[VAR_INPUT("LINT"), NameVisible(false)] long IN)
		{
			ushort res = 0xFFFF;

			if ((IN >= 0) && (IN <= 9999))
			{
				res = 0;
				ushort nIN = (ushort)IN;
				sbyte nShift = 0;
				
				do
				{
					res |= (ushort)((nIN % 10) << nShift);
					nIN = (ushort)(nIN/10);
					nShift += 4;
				}while(nIN !=0);
			}
            
			return res;
		}
        
	}
}
