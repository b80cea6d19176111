using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to REAL, generated inline; this body is never run at all.
	/// </summary>
	[FUNCTION("REAL", IsInline = true)]
	public static class TO_REAL
	{
		public static Single __Process([NameVisibleAttribute(false)]	[VAR_INPUT("ANY_ELEMENTARY", true)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (Single)0;
		}
	}
}
