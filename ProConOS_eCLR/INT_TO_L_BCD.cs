/*
 * Packs a non-negative INT into a BCD LWORD with four bits per decimal digit, so 305 becomes
 * 0x305, and a negative input returns all ones.
 */
using Eclr;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
	[FUNCTION("LWORD")]
	public static class INT_TO_L_BCD
	{
		
		public static ulong __Process(
			[VAR_INPUT("INT"), NameVisible(false)] short IN)
		{
			ulong res = 0xFFFFFFFFFFFFFFFF;

			if (IN >= 0)
			{
				res = 0;
				sbyte nShift = 0;
				ulong nIN = (ulong)IN;
				
				do 
				{
					res |= ((nIN % 10) << nShift); 
					nIN = nIN / 10;
					nShift += 4;
				} while (nIN != 0);
			}
            
			return res;
		}
        
	}
}
