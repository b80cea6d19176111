/*
 * Returns the smaller of two INT values. IN2 replaces IN1 only when strictly smaller, so a tie
 * returns IN1.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("INT"), Obsolete("Please use MIN instead."), Extensible(true)]
    public static class MIN_INT
    {
        public static short __Process([VAR_INPUT("INT"), NameVisible(false)] short IN1, [VAR_INPUT("INT"), NameVisible(false)] short IN2)
        {
            short res = IN1;
            if (IN2 < IN1)
            {
                res = IN2;
            }
            return res;
        }
    }
}
