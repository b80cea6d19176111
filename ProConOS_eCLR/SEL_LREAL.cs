/*
 * Returns IN1 when G is true and IN0 otherwise. It is the LREAL variant of the SEL selector.
 */
using Eclr;
using System.Iec61131Lib;
using System;

namespace ProConOS_eCLR
{
	[FUNCTION("LREAL")]
	[Obsolete("Please use SEL instead.")]
	public static class SEL_LREAL
	{
		public static double __Process(
            [VAR_INPUT("BOOL")] bool G, 
			[VAR_INPUT("LREAL")] double IN0, 
			[VAR_INPUT("LREAL")] double IN1)
		{
			return (G) ? IN1 : IN0;
		}
	}
}
