using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to INT, generated inline; this body is never run.
	/// </summary>
	[FUNCTION("INT", IsInline = true)]
	public static class TO_INT
	{
		public static Int16 __Process([VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisibleAttribute(false)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (Int16)0;
		}
	}
}
