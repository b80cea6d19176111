/*
 * Decodes a packed BCD DWORD into an INT, one decimal digit per nibble with the units in the
 * lowest nibble; a nibble above 9 or a total above 32767 returns -1.
 */
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    [FUNCTION("INT")]
    public static class D_BCD_TO_INT
    {
        public static short __Process([VAR_INPUT("DWORD"), NameVisible(false)] uint IN)
        {
            short r = -1;
            uint result = 0;
            uint digit = 0;
            uint factor = 1;

            while (IN != 0)
            {
                digit = IN & 0xF;
                if (digit > 9)
                {
                   return r;
                }
                result = result + (digit * factor);
                factor *= 10;
                IN >>= 4;
            }
            // For example, 0x40000 decodes to 40000, which does not fit, so -1 is returned.
            if (result <= 32767)
            {
                r = (short)result;
            }
            return r;
        }
    }
}
