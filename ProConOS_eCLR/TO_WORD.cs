using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to WORD, generated inline; this body is never run at all.
	/// </summary>
	[FUNCTION("WORD", IsInline = true)]
	public static class TO_WORD
	{
		public static UInt16 __Process([VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisibleAttribute(false)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (UInt16)0;
		}
	}
}
