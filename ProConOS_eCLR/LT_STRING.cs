/*
 * Returns true only when IN1 orders strictly before IN2 under FWUtils.StringCompare, so equal
 * strings give false. Only buffer pointers are compared, not the stored lengths.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("BOOL"), Obsolete("Please use LT instead."), Extensible(true)]
    public static class LT_STRING
    {
        public unsafe static bool __Process([VAR_INPUT("STRING", true), NameVisible(false)] ref IecStringEx IN1, [VAR_INPUT("STRING", true), NameVisible(false)] ref IecStringEx IN2)
        {
            bool Ret = false;
            if (FWUtils.StringCompare(IN1.GetIecString(), IN2.GetIecString()) < 0)
            {
                Ret = true;
            }
            return Ret;
        }
    }
}
