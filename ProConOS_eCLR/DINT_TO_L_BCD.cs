using Eclr;
using System.Iec61131Lib;
using System;

namespace ProConOS_eCLR
{
	[FUNCTION("LWORD")]
	public static class DINT_TO_L_BCD
	{
		
		public static ulong __Process(
			[VAR_INPUT("DINT"), NameVisible(false)] int IN)
		{
			/// <summary>
			///		Fill BCD functions to avoid spreading this code inside the C# CodeGenerator
			/// </summary>
			ulong res = 0xFFFFFFFFFFFFFFFF;

			// Only negative input is rejected; the largest DINT has ten digits and fits in sixteen
			// nibbles.
			if (IN >= 0)
			{
				//Convert to BCD format 
				res = 0;
				ulong nIN = (ulong)IN;
				sbyte nShift = 0;
				
				do
				{
					// Each decimal digit fills one nibble from the low end, e.g. 2147483647 gives
					// 0x2147483647.
					res |= ((nIN % 10) << nShift);
					nIN = nIN / 10;
					nShift += 4;
				} while (nIN != 0);
			}

			return res;
		}
        
	}
}
