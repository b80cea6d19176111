using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    [FUNCTION("TIME", IsInline = true)]
    [System.Obsolete("Please use DIV_TIME instead.")]
    public static class DIV_T_R
    {
        public static uint __Process([VAR_INPUT("TIME"), NameVisible(false)] uint IN1,
                                     [VAR_INPUT("REAL"), NameVisible(false)] float IN2)
        {
            // Both operands are converted to float and the quotient is truncated toward zero, so
            // 1000 / 3.0 gives 333.
            uint r = (uint)((float)IN1 / IN2);
            return r;
        }
    }
}
