/*
 * On-delay timer whose Q, ET, elapsed time and last IN live in a retained block that only rctor
 * allocates, so __R must be set before __Process runs. The first call moves the start time back by
 * the retained elapsed time so that timing resumes. Any change of IN clears Q and ET.
 */
using System;
using System.Iec61131Lib;
using Eclr;

namespace ProConOS_eCLR
{
	[FUNCTION_BLOCK]
    [ObsoleteAttribute("This function block is not supported.")]
	public class TON_R
	{
		[VAR_INPUT("BOOL")]public bool IN;
		[VAR_INPUT("TIME")]public uint PT;
		
		[RetainAttribute()]
		public unsafe Retain* __R;
			
		uint uStartTime;
		uint uCurrentTime;
		public bool bFirstStart;
		
		public struct Retain
		{
			[VAR_OUTPUT("BOOL")]
			public bool Q;
			[VAR_OUTPUT("TIME")]
			public uint ET;

			public uint uElapsedTime;
			public bool bLastIn;
		}
		
		public void __Init()
		{
		}
		
		public unsafe void rctor()
		{
			__R = (Retain*)(Eclr.Pcos.Retain.Alloc(sizeof(Retain), 4));
		}
		
		public unsafe void __Process()
		{
			if(bFirstStart == false)
			{
				uStartTime = (uint) Environment.TickCount;
				uStartTime = uStartTime - __R->uElapsedTime;
				bFirstStart = true;
			}
			
			if (IN != __R->bLastIn) 
			{
				__R->bLastIn = IN;
				
				if (IN == true) 
				{
					uStartTime = (uint) Environment.TickCount;
				}
				else 
				{
					uStartTime = 0;
				}
				
				__R->Q = false;
				__R->ET = 0;
			}
			else
			{
				if (IN == true) 
				{
					if (__R->Q == false) 
					{	
						uCurrentTime 			= (uint) Environment.TickCount;
						// While IN stays true, ET follows the ticks since the rising edge until PT
						// is reached, and then Q turns on and ET holds at PT. Because the
						// subtraction is unsigned, it still gives the interval across a
						// tick-counter wrap.
						__R->uElapsedTime		= uCurrentTime - uStartTime;
						
						if(__R->uElapsedTime < PT) 
						{
							__R->ET = __R->uElapsedTime;
						}
						else
						{
							__R->Q = true;
							__R->ET = PT;
						}
					}
				}
			}
		}
	}
}
