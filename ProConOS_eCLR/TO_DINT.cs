using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to DINT, generated inline; this body is never run.
	/// </summary>
	[FUNCTION("DINT", IsInline = true)]
	public static class TO_DINT
	{
		public static Int32 __Process([VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisibleAttribute(false)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (Int32)0;
		}
	}
}
