/*
 * Returns the larger of two SINT values. IN2 wins only when strictly greater, so for equal values
 * IN1 is the result.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [Extensible(true), FUNCTION("SINT"), Obsolete("Please use MAX instead.")]
    public static class MAX_SINT
    {
        public static sbyte __Process([VAR_INPUT("SINT"), NameVisible(false)] sbyte IN1, [NameVisible(false), VAR_INPUT("SINT")] sbyte IN2)
        {
            sbyte res = IN1;
            if (IN2 > IN1)
            {
                res = IN2;
            }
            return res;
        }
    }
}
