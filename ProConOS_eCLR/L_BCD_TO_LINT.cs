/*
 * Decodes a BCD LWORD by taking nibbles from the lowest up and weighting each by a rising power of
 * ten. A nibble above 9 returns -1, so 0x1A gives -1 and 0x19 gives 19.
 */
using Eclr;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
	[FUNCTION("LINT")]
	public static class L_BCD_TO_LINT
	{
		
		public static long __Process(
			[VAR_INPUT("LWORD"), NameVisible(false)] ulong IN)
		{
			long res = -1;

			ulong nTemp = 0;
			ulong nRes = 0;
			ulong nExp = 1;
			
			while(IN != 0)
			{
				nTemp = IN & 0xF;      //isolate the last Bcd-digit
				if(nTemp > 9)
				{
					return res;
				}
				nRes += (nTemp * nExp); //multiply with exponent
				nExp *= 10;
				IN >>= 4;  //Bcd-digit done, next ...
			} 
			
			if(nRes <= long.MaxValue)
			{
				res = (long)nRes;
			}
			
			return res;
		}
        
	}
}
