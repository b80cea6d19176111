/*
 * On-delay timer. After IN rises, Q turns TRUE once Environment.TickCount has advanced by PT, and
 * ET follows the elapsed time up to PT. Any change of IN resets Q and ET to FALSE and 0. The
 * previous IN and the start tick persist in fields between __Process calls.
 */
using System;
using System.Iec61131Lib;
using Eclr;
namespace ProConOS_eCLR
{
	/// <summary>
	/// The On-Delay Timer (TON)
	/// </summary>
	[FUNCTION_BLOCK]
	public class TON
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

		public void __Process()
		{
			if (IN != bLastIn)
			{
				bLastIn = IN;
				if (IN == true)
				{
					uStartTime = (uint)Environment.TickCount;			
				}
				else
				{
					uStartTime = 0;
				}
				Q = false;
				ET = 0;
			}
			else
			{
				if (IN == true)
				{
					// Once Q is TRUE the clock is no longer read, so ET holds PT until IN changes.
					if (Q == false)
					{
						uCurrentTime = (uint)Environment.TickCount;
						// The unsigned difference survives a TickCount wrap. With PT 500 and a
						// start tick of 1000, ET is 300 at tick 1300, and Q turns TRUE at tick
						// 1500.
						uElapsedTime = uCurrentTime - uStartTime;
						if (uElapsedTime < PT)
						{
							ET = uElapsedTime;
						}
						else
						{
							Q = true;
							ET = PT;
						}
					}
				}
			}
		}

	}
}
