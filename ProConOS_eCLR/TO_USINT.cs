using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to USINT, generated inline; this body is never run.
	/// </summary>
	[FUNCTION("USINT", IsInline = true)]
	public static class TO_USINT
	{
		public static Byte __Process([VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisibleAttribute(false)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (Byte)0;
		}
	}
}
