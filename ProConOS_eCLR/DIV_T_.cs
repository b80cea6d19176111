using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
#pragma warning disable 612
    /// <summary>
    /// Empty stub: the compiler inlines the real division, so the returned 0 never reaches callers.
    /// TIME travels as UInt32, and IN2 is an Any passed by ref so one declaration accepts every
    /// ANY_NUM divisor.
    /// </summary>
    [Obsolete("Please use DIV_TIME instead.")]
    [FUNCTION("TIME", IsInline = true)]
    public static class DIVTIME
    {
        // Overrides any function with parameters TIME, ANY_NUM returning TIME
        public static UInt32 __Process([VAR_INPUT("TIME")][NameVisibleAttribute(false)] UInt32 IN1, [VAR_INPUT("ANY_NUM", true)] [NameVisibleAttribute(false)] ref Any IN2) { return 0; }
    }


    /// <summary>
    /// Same as DIVTIME, but the divisor is limited to ANY_INT.
    /// </summary>
    [Obsolete("Please use DIV_TIME instead.")]
    [FUNCTION("TIME", IsInline = true)]
    public static class DIV_T_AI
    {
        // Overrides any function with parameters TIME, ANY_INT returning TIME
        public static UInt32 __Process([VAR_INPUT("TIME")][NameVisibleAttribute(false)] UInt32 IN1, [VAR_INPUT("ANY_INT", true)] [NameVisibleAttribute(false)] ref Any IN2) { return 0; }
    }


    /// <summary>
    /// Signature matches DIVTIME; the class name itself is the function name callers use.
    /// </summary>
    [Obsolete("Please use DIV_TIME instead.")]
    [FUNCTION("TIME", IsInline = true)]
    public static class DIV_T_AN
    {
        // Overrides any function with parameters TIME, ANY_NUM returning TIME
        public static UInt32 __Process([VAR_INPUT("TIME")][NameVisibleAttribute(false)] UInt32 IN1, [VAR_INPUT("ANY_NUM", true)] [NameVisibleAttribute(false)] ref Any IN2) { return 0; }
    }
#pragma warning restore 612
}
