/*
 * Up/down counter block that detects rising edges of CU and CD against their values from the
 * previous call and keeps counted changes of CV between zero and PV. QU reports CV at or above PV,
 * and QD reports CV at or below zero.
 */
using System.Iec61131Lib;
using Eclr;

namespace ProConOS_eCLR
{
	[FUNCTION_BLOCK]
	public class CTUD
	{
		[VAR_INPUT("BOOL")]
		public bool CU;
		[VAR_INPUT("BOOL")]
		public bool CD;
		[VAR_INPUT("BOOL")]
		public bool RESET;
		[VAR_INPUT("BOOL")]
		public bool LOAD;
		[VAR_INPUT("INT")]
		public short PV;
		[VAR_OUTPUT("BOOL")]
		public bool QU;
		[VAR_OUTPUT("BOOL")]
		public bool QD;
		[VAR_OUTPUT("INT")]
		public short CV;
		
		bool bLastCu;
		bool bLastCd;
		
		public void __Init()
		{
		}
		
		public void __Process()
		{
			// Priority is RESET, then LOAD, then counting; rising CU and CD together cancel out.
			if (RESET)
			{
				CV = 0;
			}
			else
			{
				if (LOAD)
				{
					CV = PV;
				}
				else if (CU && !bLastCu && !(CD && !bLastCd) && CV < PV)
				{
					CV = (short)(CV + 1);
				}
				else if (CD && !bLastCd && !(CU && !bLastCu) && CV > 0)
				{
					CV = (short)(CV - 1);
				}
			}
			QU = CV >= PV;
			QD = CV <= 0;
			// Edge memories are updated on every call, even while RESET or LOAD wins, so an input
			// held high does not count again when they drop.
			bLastCu = CU;			
			bLastCd = CD;
		}
	}
}
