/*
 * Formats a LINT as text into the STRING result by passing the address of a local copy and the
 * FORMAT string to FWUtils.ValueToString64.
 */
using System;
using System.Iec61131Lib;
using Eclr.Pcos;
using Eclr;

namespace ProConOS_eCLR
{
	[FUNCTION("STRING")]
	[Obsolete("Please use TO_STRING instead")]
	public static class LINT_TO_STRING
	{
		
		public static unsafe void __Process(
			ref IecStringEx LINT_TO_STRING,
			[VAR_INPUT("LINT")] long IN,
			[VAR_INPUT("STRING", true)] ref IecStringEx FORMAT)
		{
			long value = IN;
			FWUtils.ValueToString64(ref LINT_TO_STRING, FWUtils.IecType.LINT, ref FORMAT, &value);
		}
	}
}
