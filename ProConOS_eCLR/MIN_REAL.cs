/*
 * Returns the smaller of two REAL values. If IN1 is NaN the comparison fails and NaN is returned,
 * while a NaN IN2 is ignored.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [Extensible(true), FUNCTION("REAL"), Obsolete("Please use MIN instead.")]
    public static class MIN_REAL
    {
        public static float __Process([NameVisible(false), VAR_INPUT("REAL")] float IN1, [VAR_INPUT("REAL"), NameVisible(false)] float IN2)
        {
            float res = IN1;
            if (IN2 < IN1)
            {
                res = IN2;
            }
            return res;
        }
    }
}
