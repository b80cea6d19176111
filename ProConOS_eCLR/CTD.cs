/*
 * Down counter block: each rising edge of CD lowers CV by one but never below zero, LOAD copies PV
 * into CV, and Q is true while CV is at most zero.
 */
using System.Iec61131Lib;
using Eclr;

namespace ProConOS_eCLR
{
	[FUNCTION_BLOCK]
	public class CTD
	{
		[VAR_INPUT("BOOL")]
		public bool CD;
		[VAR_INPUT("BOOL")]
		public bool LOAD;
		[VAR_INPUT("INT")]
		public short PV;
		[VAR_OUTPUT("BOOL")]
		public bool Q;
		[VAR_OUTPUT("INT")]
		public short CV;
		
		bool bLastCd;
		
		public void __Init()
		{
		}
		
		public void __Process()
		{
			if (LOAD)
			{
				CV = PV;
			}
			else
			{
				if (CD && !bLastCd && CV > 0)
				{
					CV = (short)(CV - 1);
				}
			}
			Q = CV <= 0;
			// Remembered after the update so that the next call counts only a false-to-true change
			// of CD.
			bLastCd = CD;			
		}
	}
}
