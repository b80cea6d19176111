using System;
using System.Iec61131Lib;
using Eclr;
using ReflectionExtFW;
namespace ProConOS_eCLR
{
    /// <summary>
    /// Converts an SINT value to a formatted string.
    /// </summary>
    [FUNCTION("STRING")]
    [System.Obsolete("Please use TO_STRING instead")]
    static public class SINT_TO_STRING
	{   

        /// <summary>
        /// Processes SINT_TO_STRING function.
        /// </summary>
        /// <param name="SINT_TO_STRING">Output string.</param>
        /// <param name="IN">Input value.</param>
        /// <param name="FORMAT">Format.</param> 
	    unsafe static public void __Process(ref IecStringEx SINT_TO_STRING,
                                            [VAR_INPUT("SINT")] SByte IN,
                                            [VAR_INPUT("STRING", true)] ref IecStringEx FORMAT)
	    {


            // The value is copied to a local so its address can be passed. ValueToString formats
            // it into the output according to FORMAT.
            SByte val = IN;
            FWUtils.ValueToString(ref SINT_TO_STRING,
                                  FWUtils.IecType.SINT,
                                  ref FORMAT,
                                  &val);
        }
    }
}
