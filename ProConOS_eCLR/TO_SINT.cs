using System;
using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to SINT, generated inline; this body is never run.
	/// </summary>
	[FUNCTION("SINT", IsInline = true)]
	public static class TO_SINT
	{
		public static SByte __Process([NameVisibleAttribute(false)]	[VAR_INPUT("ANY_ELEMENTARY", true)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (SByte)0;
		}
	}
}
