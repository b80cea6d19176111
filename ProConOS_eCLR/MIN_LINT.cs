/*
 * Returns the smaller of IN1 and IN2 and keeps IN1 when they are equal. It is the LINT variant of
 * the extensible MIN.
 */
using Eclr;
using System.Iec61131Lib;
using System;

namespace ProConOS_eCLR
{
	[ExtensibleAttribute(true)]	
	[FUNCTION("LINT")]
	[Obsolete("Please use MIN instead.")]
	public static class MIN_LINT
	{
		
		public static long __Process(
			[VAR_INPUT("LINT"), NameVisible(false)] long IN1,
			[VAR_INPUT("LINT"), NameVisible(false)] long IN2)
		{
			long res = IN1;
			if (IN2 < IN1) {
				res = IN2;
			}
			return res;
		}
        
	}
}
