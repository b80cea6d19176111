using System;
using System.Iec61131Lib;
using Eclr;
using ReflectionExtFW;
namespace ProConOS_eCLR
{
    /// <summary>
    /// Converts a TIME value to a formatted string.
    /// </summary>
    [FUNCTION("STRING")]
    static public class TIME_TO_STRING
	{
        /// <summary>
        /// Processes TIME_TO_STRING function.
        /// </summary>
        /// <param name="TIME_TO_STRING">Output string.</param>
        /// <param name="IN">Input value.</param>
        /// <param name="FORMAT">Format.</param> 
	    unsafe static public void __Process(ref IecStringEx TIME_TO_STRING,
                                            [VAR_INPUT("TIME")] UInt32 IN,
                                            [VAR_INPUT("STRING", true)] ref IecStringEx FORMAT)
	    {


            // The value is copied to a local so its address can be passed. ValueToString formats
            // it into the output according to FORMAT.
            UInt32 val = IN;
            FWUtils.ValueToString(ref TIME_TO_STRING,
                                  FWUtils.IecType.TIME,
                                  ref FORMAT,
                                  &val);
        }
    }
}
