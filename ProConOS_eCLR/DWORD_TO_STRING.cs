/*
 * Formats a DWORD input as text into the caller's string result, passing a FORMAT string and the
 * value's address to FWUtils.ValueToString.
 */
using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    [FUNCTION("STRING")]
    [System.Obsolete("Please use TO_STRING instead")]
    public static class DWORD_TO_STRING
    {
        public unsafe static void __Process(ref IecStringEx DWORD_TO_STRING,
            [VAR_INPUT("DWORD")] uint IN,
            [VAR_INPUT("STRING", true)] ref IecStringEx FORMAT)
        {
            uint _IN = IN;
            // FWUtils.IecType.DWORD tells ValueToString what type the pointer refers to.
            FWUtils.ValueToString(ref DWORD_TO_STRING, FWUtils.IecType.DWORD, ref FORMAT, &_IN);
        }
    }
}
