/*
 * Returns IN1 when G is true and IN0 otherwise. It is the LINT variant of the SEL selector.
 */
using Eclr;
using System.Iec61131Lib;
using System;

namespace ProConOS_eCLR
{
	[FUNCTION("LINT")]
	[Obsolete("Please use SEL instead.")]
	public static class SEL_LINT
	{
        public static long __Process(
			[VAR_INPUT("BOOL")] bool G, 
			[VAR_INPUT("LINT")] long IN0, 
			[VAR_INPUT("LINT")] long IN1)
		{
			return (G) ? IN1 : IN0;
		}
	}
}
