using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to ULINT, generated inline; this body is never run at all.
	/// </summary>
	[FUNCTION("ULINT", IsInline = true)]
	public static class TO_ULINT
	{
		public static UInt64 __Process([VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisibleAttribute(false)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (UInt64)0;
		}
	}
}
