/*
 * Converts an INT from 0 to 9999 into a packed BCD WORD, one digit per nibble; any other input
 * returns 0xffff.
 */
namespace ProConOS_eCLR
{
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("WORD")]
    public static class INT_TO_W_BCD
    {
        public static ushort __Process([VAR_INPUT("INT"), NameVisible(false)] short IN)
        {
            ushort result = 0xffff;
            if ((IN < 0) || (IN > 9999))
            {
                return result;
            }
            result = 0;
            ushort value = (ushort) IN;
            short shift = 0;
            // Example: 905 gives 5 at shift 0, then 0 at shift 4, then 9 at shift 8, which is
            // 0x0905.
            while (value != 0)
            {
                result = (ushort) (result | ((value % 10) << shift));
                value = (ushort) (value / 10);
                shift = (short) (shift + 4);
            }
            return result;
        }
    }
}
