/*
 * Returns the smaller of two SINT values. IN2 wins only when strictly smaller, so for equal values
 * IN1 is the result.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("SINT"), Obsolete("Please use MIN instead."), Extensible(true)]
    public static class MIN_SINT
    {
        public static sbyte __Process([VAR_INPUT("SINT"), NameVisible(false)] sbyte IN1, [VAR_INPUT("SINT"), NameVisible(false)] sbyte IN2)
        {
            sbyte res = IN1;
            if (IN2 < IN1)
            {
                res = IN2;
            }
            return res;
        }
    }
}
