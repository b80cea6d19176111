/*
 * Returns true when IN1 orders before or equal to IN2 under FWUtils.StringCompare. That call
 * receives only the two buffer pointers, not the stored lengths.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [Extensible(true), FUNCTION("BOOL"), Obsolete("Please use LE instead.")]
    public static class LE_STRING
    {
        public unsafe static bool __Process([VAR_INPUT("STRING", true), NameVisible(false)] ref IecStringEx IN1, [VAR_INPUT("STRING", true), NameVisible(false)] ref IecStringEx IN2)
        {
            bool Ret = false;
            if (FWUtils.StringCompare(IN1.GetIecString(), IN2.GetIecString()) <= 0)
            {
                Ret = true;
            }
            return Ret;
        }
    }
}
