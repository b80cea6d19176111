using System;
using System.Iec61131Lib;
using Eclr;
namespace ProConOS_eCLR
{
	/// <summary>
	/// The Pulse Timer (TP)
	/// </summary>
	[FUNCTION_BLOCK]
	public class TP
	{
		/// <summary>Input IN</summary>
		[VAR_INPUT("BOOL")]
		public bool IN;
		/// <summary>Input PT</summary>
		[VAR_INPUT("TIME")]
		public uint PT;

		/// <summary>Output value Q</summary>
		[VAR_OUTPUT("BOOL")]
		public bool Q;
		/// <summary>Output value ET</summary>
		[VAR_OUTPUT("TIME")]
		public uint ET;

		private bool bLastIn = new bool();

		private uint uStartTime = new uint();
		private uint uCurrentTime = new uint();
		private uint uElapsedTime = new uint();

		public void __Init()
		{
		}

		/// <summary>
		/// This updates ET while a pulse runs and ends the pulse, with ET = PT, once PT has
		/// elapsed.
		/// </summary>
		private void GetElapsedTime()
		{
			uCurrentTime = (uint)Environment.TickCount;
			// Unsigned subtraction still gives the right span across a TickCount wrap.
			uElapsedTime = uCurrentTime - uStartTime;
			if (uElapsedTime < PT)
			{
				ET = uElapsedTime;
			}
			else
			{
				Q = false;
				ET = PT;
			}
		}

		public void __Process()
		{
			if (IN != bLastIn)
			{
				bLastIn = IN;
				if (IN == true)
				{
					// A rising edge during a running pulse does not restart it; the pulse simply
					// continues.
					if (Q == true)
					{
						GetElapsedTime();
					}
					else
					{
						// A new pulse starts only on a rising edge while Q is FALSE.
						uStartTime = (uint)Environment.TickCount;	
						Q = true;
						ET = 0;
					}
				}
				else
				{
					// A falling edge does not cut the pulse short; it runs to PT.
					if (Q == true)
					{
						GetElapsedTime();
					}
					else 
					{
						ET = 0;
					}
				}
			}
			else
			{
				if (Q == true)
				{
					GetElapsedTime();
				}
				else if (IN == false)
				{
					// After the pulse, ET holds PT while IN is TRUE and is 0 once IN is FALSE.
					ET = 0;
				}
			}
		}


	}
}
