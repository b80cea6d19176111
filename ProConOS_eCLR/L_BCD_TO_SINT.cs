/*
 * Decodes a BCD LWORD nibble by nibble from the lowest up. A nibble above 9 returns -1, and so
 * does a total above sbyte.MaxValue, so 0x128 gives -1 while 0x127 gives 127.
 */
using Eclr;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
	[FUNCTION("SINT")]
	public static class L_BCD_TO_SINT
	{
		
		public static sbyte __Process(
			[VAR_INPUT("LWORD"), NameVisible(false)] ulong IN)
		{
			sbyte res = -1;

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
			
			if(nRes <= (ulong)sbyte.MaxValue)
			{
				res = (sbyte)nRes;
			}
			
			return res;
		}
        
	}
}
