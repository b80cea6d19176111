/*
 * Decodes a BCD LWORD by taking nibbles from the lowest up, each multiplied by a rising power of
 * ten. A nibble above 9, or a total above int.MaxValue, returns -1, and 0x99 gives 99.
 */
using Eclr;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
	[FUNCTION("DINT")]
	public static class L_BCD_TO_DINT
	{
		
		public static int __Process(
			[VAR_INPUT("LWORD"), NameVisible(false)] ulong IN)
		{
			int res = -1;

			ulong nTemp = 0;
			ulong nRes = 0;
			ulong nExp = 1;
			
			while(IN != 0)
			{
				nTemp = IN & 0xF;      //isolate the last Bcd-digit
				if(nTemp > 9) return res;
				nRes += (nTemp * nExp); //multiply with exponent
				nExp *= 10;
				IN = IN >> 4;  //Bcd-digit done, next ...
			} 
			
			if(nRes <= int.MaxValue)
			{
				res = (int)nRes;
			}
			
			return res;
		}
        
	}
}
