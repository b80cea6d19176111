/*
 * Clamps IN between MN and MX, raising to MN first and then cutting to MX. A reversed range such
 * as MN 10 and MX 3 therefore always yields 3.
 */
namespace ProConOS_eCLR
{
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("INT"), Obsolete("Please use LIMIT instead.")]
    public static class LIMIT_INT
    {
        public static short __Process([VAR_INPUT("INT")] short MN, [VAR_INPUT("INT")] short IN, [VAR_INPUT("INT")] short MX)
        {
            short res = IN;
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
