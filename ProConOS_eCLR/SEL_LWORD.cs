/*
 * Returns IN1 when G is true and IN0 otherwise. It is the LWORD variant of the SEL selector.
 */
using Eclr;
using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
	[FUNCTION("LWORD")]
	[Obsolete("Please use SEL instead.")]
	public static class SEL_LWORD
	{
        public static ulong __Process(
			[VAR_INPUT("BOOL")] bool G, 
			[VAR_INPUT("LWORD")] ulong IN0, 
			[VAR_INPUT("LWORD")] ulong IN1)
		{
			return (G) ? IN1 : IN0;
		}
	}
}
