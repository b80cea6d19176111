namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("TIME", IsInline=true), Obsolete("Please use MUL_TIME instead.")]
    public static class MUL_T_R
    {
        public static uint __Process([VAR_INPUT("TIME"), NameVisible(false)] uint T_IN, [VAR_INPUT("REAL"), NameVisible(false)] float R_IN)
        {
            // The product is computed in double precision and truncated toward zero. Example:
            // 1000 * 1.5 gives 1500.
            return (uint) ((double) T_IN * R_IN);
        }
    }
}
