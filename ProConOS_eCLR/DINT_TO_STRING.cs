/*
 * Formats a DINT as text into the STRING result. It passes FWUtils.ValueToString the type tag, the
 * FORMAT string and the address of a local copy of IN.
 */
using System;
using System.Iec61131Lib;
using Eclr.Pcos;
using Eclr;

namespace ProConOS_eCLR
{
	[FUNCTION("STRING")]
	[Obsolete("Please use TO_STRING instead")]
	public static class DINT_TO_STRING
	{
		public static unsafe void __Process(
			ref IecStringEx DINT_TO_STRING,
			[VAR_INPUT("DINT")] int IN,
			[VAR_INPUT("STRING", true)] ref IecStringEx FORMAT
		)
		{

			int value = IN;
			FWUtils.ValueToString(ref DINT_TO_STRING, FWUtils.IecType.DINT, ref FORMAT, &value);

		}
		
		
		
		
	}
}
