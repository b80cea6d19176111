/*
 * Holds two string comparisons driven by FWUtils.StringCompare. GE_STRING returns true when IN1
 * orders at or after IN2, and GT_STRING only when strictly after, so equal strings give true and
 * false respectively.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [Obsolete("Please use GE instead."), FUNCTION("BOOL"), Extensible(true)]
    public static class GE_STRING
    {
        public unsafe static bool __Process([VAR_INPUT("STRING", true), NameVisible(false)] ref IecStringEx IN1, [VAR_INPUT("STRING", true), NameVisible(false)] ref IecStringEx IN2)
        {
            bool Ret = false;
            if (FWUtils.StringCompare(IN1.GetIecString(), IN2.GetIecString()) >= 0)
            {
                Ret = true;
            }
            return Ret;
        }
    }


    /// <summary>
    /// Differs from GE_STRING only in that a zero comparison result gives false.
    /// </summary>
    [Extensible(true), Obsolete("Please use GT instead."), FUNCTION("BOOL")]
    public static class GT_STRING
    {
        public unsafe static bool __Process([VAR_INPUT("STRING", true), NameVisible(false)] ref IecStringEx IN1, [VAR_INPUT("STRING", true), NameVisible(false)] ref IecStringEx IN2)
        {
            bool Ret = false;
            if (FWUtils.StringCompare(IN1.GetIecString(), IN2.GetIecString()) > 0)
            {
                Ret = true;
            }
            return Ret;
        }
    }
}
