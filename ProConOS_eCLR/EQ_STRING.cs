/*
 * Reports whether two IEC strings are equal by handing their raw buffers to FWUtils.StringCompare
 * and treating a zero result as a match.
 */
using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    /// <summary>
    /// Returns true if IN1 and IN2 are equal
    /// </summary>
    [System.Obsolete("Please use EQ instead.")]
    [Extensible(true)]
    [FUNCTION("BOOL")]
    public static class EQ_STRING
    {
        public unsafe static bool __Process(
            [VAR_INPUT("STRING", true), NameVisible(false)] ref IecStringEx IN1,
            [VAR_INPUT("STRING", true), NameVisible(false)] ref IecStringEx IN2)
        {
            bool Ret = false;
            // Any nonzero comparison result, whatever its sign, leaves Ret false.
            if (FWUtils.StringCompare(IN1.GetIecString(), IN2.GetIecString()) == 0)
            {
                Ret = true;
            }
            return Ret;
        }
    }
}
