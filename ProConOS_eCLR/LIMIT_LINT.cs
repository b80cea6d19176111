/*
 * Clamps IN into the range MN to MX. MX is applied last, so when MN is greater than MX the result
 * is MX.
 */
using Eclr;
using System.Iec61131Lib;
using System;

namespace ProConOS_eCLR
{
	[FUNCTION("LINT")]
	[Obsolete("Please use LIMIT instead.")]
	public static class LIMIT_LINT
	{
		
		public static long __Process(
			[VAR_INPUT("LINT")] long MN,
			[VAR_INPUT("LINT")] long IN,
			[VAR_INPUT("LINT")] long MX)
		{
			long res = IN; 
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
