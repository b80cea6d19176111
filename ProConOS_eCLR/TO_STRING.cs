using System.Iec61131Lib;												
namespace ProConOS_eCLR
{
	/// <summary>
	/// Converts any elementary value to STRING; the call is generated inline by the compiler.
	/// </summary>
	[FUNCTION("STRING", IsInline = true)]
	public static class TO_STRING
	{
		unsafe public static void __Process(ref IecStringEx TO_WORD, [NameVisibleAttribute(false)]	[VAR_INPUT("ANY_ELEMENTARY", true)]	ref Any IN)
		{
			// Empty function, rewritten by the compiler at compile-time.
		}
	}
}
