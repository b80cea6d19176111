/*
 * Rotates IN left by N bits, and a negative N gives zero. C# uses only the low six bits of the
 * shift count, so N=0 yields IN.
 */
using Eclr;
using System.Iec61131Lib;
using System;

namespace ProConOS_eCLR
{
	[FUNCTION("LWORD")]
	[Obsolete("Please use ROL instead.")]
	public static class ROL_LWORD
	{
		
		public static ulong __Process(
			[VAR_INPUT("LWORD")] ulong IN,
			[VAR_INPUT("INT")] short N)
		{
			ulong res;
			if (N < 0) 
			{
				res = 0;
			}
			else
			{
				res = (IN << N ) | (IN >> (64 - N));
			}
            return res;
		}
        
	}
}
