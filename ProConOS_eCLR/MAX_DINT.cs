/*
 * Returns the larger of two DINT values. IN1 is kept unless IN2 is strictly greater, so equal
 * inputs return IN1.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [Obsolete("Please use MAX instead."), Extensible(true)]
    [FUNCTION("DINT")]
    public static class MAX_DINT
    {
        public static int __Process([VAR_INPUT("DINT"), NameVisible(false)] int IN1, [VAR_INPUT("DINT"), NameVisible(false)] int IN2)
        {
            int res = IN1;
            if (IN2 > IN1)
            {
                res = IN2;
            }
            return res;
        }
    }
}
