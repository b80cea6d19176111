/*
 * Clamps IN into the range MN to MX, with MX applied last. A NaN IN is returned unchanged because
 * both comparisons are false.
 */
using Eclr;
using System.Iec61131Lib;
using System;

namespace ProConOS_eCLR
{
	[FUNCTION("LREAL")]
	[Obsolete("Please use LIMIT instead.")]
	public static class LIMIT_LREAL
	{
		
		public static double __Process(
			[VAR_INPUT("LREAL")] double MN,
			[VAR_INPUT("LREAL")] double IN, 
			[VAR_INPUT("LREAL")] double MX)
		{
			double res = IN;
			if (res < MN) 
			{
				res = MN;
			}
			
			if (res > MX) 
			{
				res = MX;
			}
			
			return res;
		}
        
	}
}
