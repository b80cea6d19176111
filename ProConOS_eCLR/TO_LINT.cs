using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to LINT, generated inline; this body is never run.
	/// </summary>
	[FUNCTION("LINT", IsInline = true)]
	public static class TO_LINT
	{
		public static Int64 __Process([VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisibleAttribute(false)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (Int64)0;
		}
	}
}
