/*
 * Converts a non-negative INT to packed BCD in a DWORD, one digit per nibble; negative inputs
 * return uint.MaxValue.
 */
namespace ProConOS_eCLR
{
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("DWORD")]
    public static class INT_TO_D_BCD
    {
        public static uint __Process([VAR_INPUT("INT"), NameVisible(false)] short IN)
        {
            uint result = uint.MaxValue;
            if (IN >= 0)
            {
                result = 0;
                uint value = (uint) IN;
                int shift = 0;
                // Example: 1234 yields 0x1234. The largest input, 32767, needs only five nibbles,
                // so no upper bound is checked.
                while (value != 0)
                {
                    result |= (value % 10) << shift;
                    value = value / 10;
                    shift += 4;
                }
            }
            return result;
        }
    }
}
