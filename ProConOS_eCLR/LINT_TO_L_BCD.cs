/*
 * Packs a LINT from 0 to 9999999999999999 into a 64-bit BCD value of up to sixteen digits with
 * four bits each, so 4096 becomes 0x4096.
 */
using Eclr;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
	[FUNCTION("LWORD")]
	public static class LINT_TO_L_BCD
	{
		
		public static ulong __Process(
			[VAR_INPUT("LINT"), NameVisible(false)] long IN)
		{
			// All ones marks out-of-range input.
			ulong res = 0xFFFFFFFFFFFFFFFF;

			if ((IN >= 0) && (IN <= 9999999999999999))
			{
				res = 0;
				ulong nIN = (ulong)IN;
				int nShift = 0;
				
				do
				{
					res |= ((nIN % 10) << nShift);
					nIN = nIN / 10;
					nShift += 4;
				}while(nIN !=0);
			}
            
			return res;
		}
        
	}
}
