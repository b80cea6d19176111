/*
 * Clamps IN between MN and MX. The MX step runs last, so when MN is greater than MX, for example
 * 10 and 3, every input returns 3.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("SINT"), Obsolete("Please use LIMIT instead.")]
    public static class LIMIT_SINT
    {
        public static sbyte __Process([VAR_INPUT("SINT")] sbyte MN, [VAR_INPUT("SINT")] sbyte IN, [VAR_INPUT("SINT")] sbyte MX)
        {
            sbyte res = IN;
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
