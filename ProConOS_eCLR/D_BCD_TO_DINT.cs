/*
 * Decodes a packed BCD DWORD into a DINT, one decimal digit per nibble with the units in the
 * lowest nibble; a nibble above 9 returns -1.
 */
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    [FUNCTION("DINT")]
    public static class D_BCD_TO_DINT
    {
        public static int __Process([VAR_INPUT("DWORD"), NameVisible(false)] uint IN)
        {
            int r = -1;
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
                // For 0x1234, nibbles 4, 3, 2, 1 times 1, 10, 100, 1000 sum to 1234.
                result = result + (digit * factor);
                factor *= 10;
                IN >>= 4;
            }
            if (result <= 2147483647)
            {
                r = (int)result;
            }
            return r;
        }
    }
}
