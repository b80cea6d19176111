using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Generic conversion to BOOL, generated inline; this body is never run.
	/// </summary>
	[FUNCTION("BOOL", IsInline = true)]
	public static class TO_BOOL
	{
		public static bool __Process([NameVisibleAttribute(false)]	[VAR_INPUT("ANY_ELEMENTARY", true)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
			return (false);
		}
	}
}
