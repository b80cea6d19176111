using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to BYTE, generated inline; this body is never run.
	/// </summary>
	[FUNCTION("BYTE", IsInline = true)]
	public static class TO_BYTE
	{
		public static byte __Process([VAR_INPUT("ANY_ELEMENTARY", true)]	[NameVisibleAttribute(false)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (byte)0;
		}
	}
}
