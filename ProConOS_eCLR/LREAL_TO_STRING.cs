/*
 * Formats an LREAL as text into the STRING result. It passes FWUtils.ValueToString64 the LREAL
 * type tag, the FORMAT string and the address of a local copy.
 */
using System;
using System.Iec61131Lib;
using Eclr.Pcos;
using Eclr;

namespace ProConOS_eCLR
{
	[FUNCTION("STRING")]
	[Obsolete("Please use TO_STRING instead")]
	public static class LREAL_TO_STRING
	{
		
		public static unsafe void __Process(
			ref IecStringEx LREAL_TO_STRING,
			[VAR_INPUT("LREAL")] double IN,
			[VAR_INPUT("STRING", true)] ref IecStringEx FORMAT
		)
		{

			double value = IN;
			FWUtils.ValueToString64(ref LREAL_TO_STRING, FWUtils.IecType.LREAL, ref FORMAT, &value);
		}
        
	}
}
