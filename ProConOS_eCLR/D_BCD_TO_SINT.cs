/*
 * Decodes a packed BCD DWORD into a SINT, one decimal digit per nibble with the units in the
 * lowest nibble; a nibble above 9 or a total above 127 returns -1.
 */
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
    [FUNCTION("SINT")]
    public static class D_BCD_TO_SINT
    {
        public static sbyte __Process([VAR_INPUT("DWORD"), NameVisible(false)] uint IN)
        {
            sbyte r = -1;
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
            // For example, 0x128 decodes to 128, which does not fit, so -1 is returned.
            if (result <= 127)
            {
                r = (sbyte)result;
            }

            return r;
        }
    }
}
