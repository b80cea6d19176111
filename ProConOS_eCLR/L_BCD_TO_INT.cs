/*
 * Decodes a BCD LWORD nibble by nibble from the lowest up. A nibble above 9 returns -1, and so
 * does a total above short.MaxValue, so 0x40000 gives -1 while 0x32767 gives 32767.
 */
using Eclr;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
	[FUNCTION("INT")]
	public static class L_BCD_TO_INT
	{
		
		public static short __Process(
			[VAR_INPUT("LWORD"), NameVisible(false)] ulong IN)
		{
			short res = -1;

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
			
			if(nRes <= (ulong)short.MaxValue)
			{
				res = (short)nRes;
			}
			
			return res;
		}
        
	}
}
