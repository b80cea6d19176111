/*
 * Returns the larger of two REAL values. If IN1 is NaN the comparison fails and NaN is returned,
 * while a NaN IN2 is ignored.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("REAL"), Extensible(true), Obsolete("Please use MAX instead.")]
    public static class MAX_REAL
    {
        public static float __Process([NameVisible(false), VAR_INPUT("REAL")] float IN1, [NameVisible(false), VAR_INPUT("REAL")] float IN2)
        {
            float res = IN1;
            if (IN2 > IN1)
            {
                res = IN2;
            }
            return res;
        }
    }
}
