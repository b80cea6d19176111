using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to UINT, generated inline; this body is never run at all.
	/// </summary>
	[FUNCTION("UINT", IsInline = true)]
	public static class TO_UINT
	{
		public static UInt16 __Process([VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisibleAttribute(false)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (UInt16)0;
		}
	}
}
