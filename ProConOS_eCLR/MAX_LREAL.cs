/*
 * Returns the larger of IN1 and IN2. When they are equal, or when either is NaN, the comparison is
 * false and IN1 is returned.
 */
using Eclr;
using System.Iec61131Lib;
using System;

namespace ProConOS_eCLR
{
	
	[ExtensibleAttribute(true)]	
	[FUNCTION("LREAL")]
	[Obsolete("Please use MAX instead.")]
	public static class MAX_LREAL
	{
		
		public static double __Process(
			[VAR_INPUT("LREAL"), NameVisible(false)] double IN1,
			[NameVisible(false), VAR_INPUT("LREAL")] double IN2)
		{
			double res = IN1;
			if (IN2 > IN1)
			{
				res = IN2;
			}
    		return res;
		}
        
	}
}
