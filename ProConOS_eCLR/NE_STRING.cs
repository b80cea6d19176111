/*
 * Returns true when FWUtils.StringCompare reports any difference between IN1 and IN2. It receives
 * them as bare buffer pointers, without their stored lengths.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("BOOL"), Obsolete("Please use NE instead.")]
    public static class NE_STRING
    {
        public unsafe static bool __Process([VAR_INPUT("STRING", true), NameVisible(false)] ref IecStringEx IN1, [NameVisible(false), VAR_INPUT("STRING", true)] ref IecStringEx IN2)
        {
            bool Ret = false;
            if (FWUtils.StringCompare(IN1.GetIecString(), IN2.GetIecString()) != 0)
            {
                Ret = true;
            }
            return Ret;
        }
    }
}
