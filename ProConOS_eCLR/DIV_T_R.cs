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
            // The quotient is computed in double precision, so that every TIME value keeps its
            // milliseconds, and truncated toward zero, so 1000 / 3.0 gives 333.
            return (uint)((double)IN1 / IN2);
        }
    }
}
