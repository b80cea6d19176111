using System;
using System.Iec61131Lib;
namespace ProConOS_eCLR
{
	/// <summary>
    /// Converts a number to a binary coded decimal (BCD) word.
    /// </summary>
    [FUNCTION("WORD")]
    static public class SINT_TO_W_BCD
	{ 
        /// <summary>
        /// Processes SINT_TO_W_BCD function.
        /// </summary>
        /// <param name="IN">The value to convert.</param>
        /// <returns>Value converted to BCD.</returns>
        static public UInt16 __Process([VAR_INPUT("SINT")] [NameVisibleAttribute(false)] SByte IN)
		{
			UInt16 usValue = 0xFFFF;

			// A negative input returns 0xFFFF. Every non-negative SINT fits, since 127 becomes
			// 0x127.
			if (IN < 0)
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
                    // Each decimal digit goes into the next 4-bit nibble.
                    usValue |= (UInt16)((UInt16)(k % 10) << addr4);
					k /= 10;
					addr4 += 4;
				}
				while (k != 0);
			}

            return usValue;
		}
	}
}
