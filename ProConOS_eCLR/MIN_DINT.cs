/*
 * Returns the smaller of two DINT values. IN1 is kept unless IN2 is strictly smaller, so equal
 * inputs return IN1.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("DINT"), Obsolete("Please use MIN instead."), Extensible(true)]
    public static class MIN_DINT
    {
        public static int __Process([NameVisible(false), VAR_INPUT("DINT")] int IN1, [VAR_INPUT("DINT"), NameVisible(false)] int IN2)
        {
            int res = IN1;
            if (IN2 < IN1)
            {
                res = IN2;
            }
            return res;
        }
    }
}
