/*
 * Packs a LINT from 0 to 99999999 into a BCD DWORD with four bits per digit, so 1234 becomes
 * 0x1234, and any other input returns all ones.
 */
using Eclr;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
	[FUNCTION("DWORD")]
	public static class LINT_TO_D_BCD
	{
		
		public static uint __Process(
			[VAR_INPUT("LINT"), NameVisible(false)] long IN)
		{
			uint res = 0xFFFFFFFF;

			if ((IN >= 0) && (IN <= 99999999))
			{
				res = 0;
				uint nIN = (uint)IN;
				int nShift = 0;
				
				do
				{
					res |= ((nIN % 10) << nShift);
					nIN = nIN/10;
					nShift += 4;
				}while(nIN !=0);
			}
            
			return res;
		}
        
	}
}
