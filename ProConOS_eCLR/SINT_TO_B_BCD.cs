using System;
using System.Iec61131Lib;
namespace ProConOS_eCLR
{
	/// <summary>
    /// Converts a number to a binary coded decimal (BCD) word.
    /// </summary>
    [FUNCTION("BYTE")]
    static public class SINT_TO_B_BCD
	{
        /// <summary>
        /// Processes SINT_TO_B_BCD function.
        /// </summary>
        /// <param name="IN">The value to convert.</param>
        /// <returns>Value converted to BCD.</returns>
        static public Byte __Process([NameVisibleAttribute(false), VAR_INPUT("SINT")] SByte IN)
		{
            Byte usValue = 0xFF;

			// Only 0 to 99 fit in two BCD digits of one byte. Any other value returns 0xFF.
			if ((IN < 0) || (IN > 99))
			{
				// *** Error, don't convert number ***
			}
			else
			{	
				UInt16 k = (UInt16)IN;
				SByte addr4 = 0;
				usValue = 0;
				do
				{
                    // Each decimal digit goes into its own 4-bit nibble, so 42 becomes 0x42.
                    usValue |= (Byte)((UInt16)(k % 10) << addr4);
					k /= 10;
					addr4 += 4;
				}
				while (k != 0);
			}

            return usValue;
	
		}
	}
}
