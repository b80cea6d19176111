/*
 * Decodes a BCD WORD of up to four digits, taking nibbles from the lowest up and weighting each by
 * a power of ten. A nibble above 9 returns -1, so 0x0A12 gives -1 while 0x9999 gives 9999.
 */
using Eclr;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
	[FUNCTION("LINT")]
	public static class W_BCD_TO_LINT
	{
		
		public static long __Process(
			[VAR_INPUT("WORD"), NameVisible(false)] ushort IN)
		{
			long res = -1;

			ushort nTemp = 0;
			uint nRes = 0;
			ushort nExp = 1;
			
			while(IN != 0)
			{
				nTemp = (ushort)(IN & 0xF); //isolate the last Bcd-digit
				if(nTemp > 9)
				{
					return res;
				}
				nRes += (uint)(nTemp * nExp); //multiply with exponent
				nExp *= 10;
				IN >>= 4;  //Bcd-digit done, next ...
			} 
			
			if(nRes <= long.MaxValue)
			{
				res = nRes;
			}
			
			return res;
		}
        
	}
}
