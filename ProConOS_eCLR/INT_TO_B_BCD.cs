/*
 * Converts an INT from 0 to 99 into a packed BCD byte, one decimal digit per nibble; any other
 * input returns 0xff.
 */
namespace ProConOS_eCLR
{
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("BYTE")]
    public static class INT_TO_B_BCD
    {
        public static byte __Process([VAR_INPUT("INT"), NameVisible(false)] short IN)
        {
            byte result = 0xff;
            if ((IN < 0) || (IN > 99))
            {
                return result;
            }
            result = 0;
            byte value = (byte) IN;
            sbyte shift = 0;
            // Example: 47 puts 7 in the low nibble and 4 at shift 4, giving 0x47; an input of 0
            // skips the loop.
            while (value != 0)
            {
                result = (byte) (result | ((value % 10) << shift));
                value = (byte) (value / 10);
                shift = (sbyte) (shift + 4);
            }
            return result;
        }
    }
}
