using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to DWORD, generated inline; this body is never run at all.
	/// </summary>
	[FUNCTION("DWORD", IsInline = true)]
	public static class TO_DWORD
	{
		public static UInt32 __Process([VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisibleAttribute(false)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (UInt32)0;
		}
	}
}
