/*
 * Formats a BYTE into an IEC string under the FORMAT string by handing it to
 * FWUtils.ValueToString.
 */
using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    [FUNCTION("STRING")]
    [Obsolete("Please use TO_STRING instead")]
    public static class BYTE_TO_STRING
    {
        unsafe public static void __Process(ref IecStringEx BYTE_TO_STRING, [VAR_INPUT("BYTE")]	Byte IN, [VAR_INPUT("STRING", true)]		ref IecStringEx FORMAT)
        {
            // The input is copied to a local so that its address can be passed as a byte pointer.
            byte temp = IN;
            FWUtils.ValueToString(ref BYTE_TO_STRING, FWUtils.IecType.BYTE, ref FORMAT, &temp);
        }
    }
}
