/*
 * Off-delay timer. Any change of IN sets Q TRUE and ET to 0. After IN falls, Q stays TRUE until
 * Environment.TickCount has advanced by PT, while ET counts up to PT. The previous IN and the
 * start tick are kept in fields between __Process calls.
 */
using System;
using System.Iec61131Lib;
using Eclr;

namespace ProConOS_eCLR
{
	/// <summary>
	/// The Off-Delay Timer (TOF)
	/// </summary>
	[FUNCTION_BLOCK]
	public class TOF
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
				if (IN == false)
				{
					uStartTime = (uint)Environment.TickCount;			
				}
				Q = true;
				ET = 0;
			}
			else
			{
				if (IN == false)
				{
					if (Q == true)
					{
						uCurrentTime = (uint)Environment.TickCount;
						// The unsigned subtraction stays correct across a TickCount wrap; a start
						// of 0xFFFFFFF0 and a current tick of 0x10 give 0x20.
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
				}
			}

		}

	}
}
