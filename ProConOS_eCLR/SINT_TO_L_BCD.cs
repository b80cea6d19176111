/*
 * Packs a non-negative SINT into a BCD LWORD with four bits per decimal digit, so 127 becomes
 * 0x127, and a negative input returns all ones.
 */
using Eclr;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{	
	[FUNCTION("LWORD")]
	public static class SINT_TO_L_BCD
	{
		
		public static ulong __Process(
			[VAR_INPUT("SINT"), NameVisible(false)] sbyte IN)
		{
			ulong res = 0xFFFFFFFFFFFFFFFF;

			if (IN >= 0)
			{
				res = 0;
				ulong nIN = (ulong)IN;
				sbyte nShift = 0;
				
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
