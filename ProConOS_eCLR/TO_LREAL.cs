using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to LREAL, generated inline; this body is never run at all.
	/// </summary>
	[FUNCTION("LREAL", IsInline = true)]
	public static class TO_LREAL
	{
		public static Double __Process([VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisibleAttribute(false)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (Double)0;
		}
	}
}
