using System.Iec61131Lib;
using Eclr;
namespace ProConOS_eCLR
{
	/// <summary>
	/// The dominant set resident (with memory)
	/// </summary>
	[FUNCTION_BLOCK]
	public class SR
	{
		/// <summary>Input SET1</summary>
		[VAR_INPUT("BOOL")]
		public bool SET1;

		/// <summary>Input Reset</summary>
		[VAR_INPUT("BOOL")]
		public bool RESET;

		/// <summary>Output value Q1</summary>
		[VAR_OUTPUT("BOOL")]
		public bool Q1;

        private bool bFlag = new bool();

		public void __Init()
		{
		}

		public void __Process()
		{
			// The held state survives only while RESET is FALSE.
			bFlag = (!RESET && Q1);
			// SET1 is applied last, so SET1 wins when both inputs are TRUE.
			Q1 = ((SET1 || bFlag));
		}

	}
}
