/*
 * Formats an INT into the output string by passing FWUtils.ValueToString a type tag, the FORMAT
 * string and a pointer to the value.
 */
namespace ProConOS_eCLR
{
    using ProConOS_eCLR;
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [Obsolete("Please use TO_STRING instead"), FUNCTION("STRING")]
    public static class INT_TO_STRING
    {
        public unsafe static void __Process(ref IecStringEx INT_TO_STRING, [VAR_INPUT("INT")] short IN, [VAR_INPUT("STRING", true)] ref IecStringEx FORMAT)
        {
            // The parameter is copied to a local so that its address can be taken.
            short value = IN;
            FWUtils.ValueToString(ref INT_TO_STRING, FWUtils.IecType.INT, ref FORMAT, &value);
        }
    }
}
