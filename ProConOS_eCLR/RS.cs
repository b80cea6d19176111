using System.Iec61131Lib;
using Eclr;
namespace ProConOS_eCLR
{
	/// <summary>
	/// The dominant Reset resident (with memory)
	/// </summary>
	[FUNCTION_BLOCK]
    public class RS
	{
        /// <summary>Input Set</summary>
		[VAR_INPUT("BOOL")]
		public bool SET;

		/// <summary>Input Reset1</summary>
		[VAR_INPUT("BOOL")]
		public bool RESET1;

		/// <summary>Output value Q1</summary>
		[VAR_OUTPUT("BOOL")]
		public bool Q1;

        private bool bFlag = new bool();

		public void __Init()
		{
		}
		public void __Process()
		{
			// Q1 is fed back, so once set it holds until reset.
			this.bFlag = ((this.SET || this.Q1));
			// Reset is applied after set, so RESET1 wins when both inputs are TRUE.
			this.Q1 = ((!this.RESET1 && bFlag));
		}
	}
}
