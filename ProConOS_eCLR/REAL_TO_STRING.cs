/*
 * Formats a REAL into the output string through FWUtils.ValueToString, passing the REAL type tag,
 * the FORMAT string and a pointer to the value.
 */
namespace ProConOS_eCLR
{
    using ProConOS_eCLR;
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [Obsolete("Please use TO_STRING instead"), FUNCTION("STRING")]
    public static class REAL_TO_STRING
    {
        public unsafe static void __Process(ref IecStringEx REAL_TO_STRING, [VAR_INPUT("REAL")] float IN, [VAR_INPUT("STRING", true)] ref IecStringEx FORMAT)
        {
            // The parameter is copied to a local so that its address can be taken.
            float value = IN;
            FWUtils.ValueToString(ref REAL_TO_STRING, FWUtils.IecType.REAL, ref FORMAT, &value);
        }
    }
}
