/*
 * Up counter block: each rising edge of CU raises CV by one until it reaches PV, RESET clears CV,
 * and Q is true once CV is at least PV.
 */
using System.Iec61131Lib;
using Eclr;

namespace ProConOS_eCLR
{
	[FUNCTION_BLOCK]
	public class CTU
	{
		[VAR_INPUT("BOOL")]
		public bool CU;
		[VAR_INPUT("BOOL")]
		public bool RESET;
		[VAR_INPUT("INT")]
		public short PV;
		[VAR_OUTPUT("BOOL")]
		public bool Q;
		[VAR_OUTPUT("INT")]
		public short CV;
		
		bool bLastCu;
		
		public void __Init()
		{
		}
		
		public void __Process()
		{
			if (RESET)
			{
				CV = 0;
			}
			else if (CU && !bLastCu && CV < PV)
			{
				CV = (short)(CV + 1);
			}
			Q = CV >= PV;
			bLastCu = CU;			
		}
	}
}
