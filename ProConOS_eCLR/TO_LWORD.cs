using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to LWORD, generated inline; this body is never run at all.
	/// </summary>
	[FUNCTION("LWORD", IsInline = true)]
	public static class TO_LWORD
	{
		public static UInt64 __Process([VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisibleAttribute(false)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (UInt64)0;
		}
	}
}
