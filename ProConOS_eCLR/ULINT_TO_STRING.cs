/*
 * Formats a ULINT as text into the STRING result. It passes FWUtils.ValueToString64 the ULINT type
 * tag, the FORMAT string and the address of a local copy.
 */
using System;
using System.Iec61131Lib;
using Eclr.Pcos;
using Eclr;

namespace ProConOS_eCLR
{
	[FUNCTION("STRING")]
	[Obsolete("Please use TO_STRING instead")]
	public static class ULINT_TO_STRING
	{
		public static unsafe void __Process(
			ref IecStringEx ULINT_TO_STRING,
			[VAR_INPUT("ULINT")] ulong IN,
			[VAR_INPUT("STRING", true)] ref IecStringEx FORMAT
		)
		{
			ulong value = IN;
			FWUtils.ValueToString64(ref ULINT_TO_STRING, FWUtils.IecType.ULINT, ref FORMAT, &value);
		}
        
	}
}
