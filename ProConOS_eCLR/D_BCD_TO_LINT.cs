/*
 * Decodes a BCD DWORD by reading nibbles from the lowest up and weighting each by a rising power
 * of ten, so 0x1234 gives 4+30+200+1000 = 1234. Any nibble above 9 returns -1.
 */
using Eclr;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
	[FUNCTION("LINT")]
	public static class D_BCD_TO_LINT
	{

		public static long __Process(
			[VAR_INPUT("DWORD"), NameVisible(false)] uint IN)
		{
			long res = -1;

			uint nTemp = 0;
			uint nRes = 0;
			uint nExp = 1;
			
			while (IN != 0)
			{
				nTemp = IN & 0xF;      //isolate the last Bcd-digit
				if (nTemp > 9)
				{
					return res;
				}
				nRes += (nTemp * nExp); //multiply with exponent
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
