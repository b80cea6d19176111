/*
 * Returns the larger of two INT values. IN2 replaces IN1 only when strictly greater, so a tie
 * returns IN1.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [Obsolete("Please use MAX instead."), Extensible(true), FUNCTION("INT")]
    public static class MAX_INT
    {
        public static short __Process([VAR_INPUT("INT"), NameVisible(false)] short IN1, [NameVisible(false), VAR_INPUT("INT")] short IN2)
        {
            short res = IN1;
            if (IN2 > IN1)
            {
                res = IN2;
            }
            return res;
        }
    }
}
