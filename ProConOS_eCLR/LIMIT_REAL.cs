/*
 * Clamps IN between MN and MX, applying MN first, so a reversed range yields MX. A NaN IN fails
 * both comparisons and is returned unchanged.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("REAL"), Obsolete("Please use LIMIT instead.")]
    public static class LIMIT_REAL
    {
        public static float __Process([VAR_INPUT("REAL")] float MN, [VAR_INPUT("REAL")] float IN, [VAR_INPUT("REAL")] float MX)
        {
            float res = IN;
            if (res < MN)
            {
                res = MN;
            }
            if (res > MX)
            {
                res = MX;
            }
            return res;
        }
    }
}
