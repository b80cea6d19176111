/*
 * Clamps IN into the range MN to MX. MN is applied before MX, so if MN exceeds MX the result is
 * MX; for example MN 10, IN 5 and MX 3 give 3.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("DINT"), Obsolete("Please use LIMIT instead.")]
    public static class LIMIT_DINT
    {
        public static int __Process([VAR_INPUT("DINT")] int MN, [VAR_INPUT("DINT")] int IN, [VAR_INPUT("DINT")] int MX)
        {
            int res = IN;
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
