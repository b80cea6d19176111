using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to UDINT, generated inline; this body is never run at all.
	/// </summary>
	[FUNCTION("UDINT", IsInline = true)]
	public static class TO_UDINT
	{
		public static UInt32 __Process([VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisibleAttribute(false)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (UInt32)0;
		}
	}
}
