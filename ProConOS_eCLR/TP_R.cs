/*
 * Pulse timer whose Q, ET and elapsed time live in a retained block that only rctor allocates. A
 * rising edge of IN while Q is off starts a pulse, with Q true and ET at zero. While Q is true,
 * every call runs GetElapsedTime whatever IN does. With Q off and IN false, ET stays at zero.
 */
using System;
using System.Iec61131Lib;
using Eclr;

namespace ProConOS_eCLR
{
	[FUNCTION_BLOCK]
    [ObsoleteAttribute("This function block is not supported.")]
	public class TP_R
	{
		[VAR_INPUT("BOOL")]public bool IN;
		[VAR_INPUT("TIME")]public uint PT;
		
		[RetainAttribute()]
		public unsafe Retain* __R;
		
		public struct Retain
		{
			[VAR_OUTPUT("BOOL")]
			public bool Q;
			[VAR_OUTPUT("TIME")]
			public uint ET;
			
			public uint uElapsedTime;
		}
		
		bool bLastIn;
		uint uStartTime;
		uint uCurrentTime;
		
		public bool bFirstStart;
		
		public void __Init()
		{
		}
		
		public unsafe void rctor()
		{
			__R = (Retain*)(Eclr.Pcos.Retain.Alloc(sizeof(Retain), 4));
		}
		
		/// <summary>
		/// Updates ET from the tick count since the pulse began. Once PT has elapsed it clears Q
		/// and pins ET at PT.
		/// </summary>
		private unsafe void GetElapsedTime()
		{
			uCurrentTime 			= (uint) Environment.TickCount;
			__R->uElapsedTime		= uCurrentTime - uStartTime;
			
			if (__R->uElapsedTime < PT) 
			{
				__R->ET = __R->uElapsedTime;
			}
			else
			{
				__R->Q = false;
				__R->ET = PT;
			}
		}
		
		public unsafe void __Process()
		{ 
			if(bFirstStart == false)
			{
				uStartTime = (uint) Environment.TickCount;
				// Moves the start back by the retained elapsed time, so a pulse already running
				// continues from where it stopped.
				uStartTime = uStartTime - __R->uElapsedTime;
				bFirstStart = true;
			}
			
			if (IN != bLastIn) 
			{
				bLastIn = IN;

				if (IN == true) 
				{
					if (__R->Q == true) 
					{
						GetElapsedTime();
					}
					else 
					{
						uStartTime = (uint) Environment.TickCount;
						__R->Q = true;
						__R->ET = 0;
					}
				}
				else 
				{
					if (__R->Q == true) 
					{
						GetElapsedTime();
					}
					else 
					{
						__R->ET = 0;
					}
				}
			}
			else 
			{
				if (__R->Q == true) 
				{
					GetElapsedTime();
				}
				else if (IN == false)
				{
					__R->ET = 0;
				}
			}
		}
	}
}
