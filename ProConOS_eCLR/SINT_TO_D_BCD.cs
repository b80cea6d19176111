using System;
using System.Iec61131Lib;
namespace ProConOS_eCLR
{
	/// <summary>
    /// Converts a number to a binary coded decimal (BCD) double word.
    /// </summary>
    [FUNCTION("DWORD")]
	static public class SINT_TO_D_BCD
	{
        /// <summary>
        /// Converts a number to a binary coded decimal (BCD) double word.
        /// </summary>
        /// <param name="IN">The value to convert.</param>
        /// <returns>Converted value.</returns>
        static public UInt32 __Process([NameVisibleAttribute(false), VAR_INPUT("SINT")] SByte IN)
		{
            UInt32 ulValue = 0xFFFFFFFF;

			// A negative input returns 0xFFFFFFFF. The largest SINT, 127, becomes 0x127.
			if (IN < 0)
			{
				// *** Error, don't convert number ***
			}
			else
			{
				UInt64 ulIN = (UInt64)IN;

				Int32 iBitsLeft = 0;

				ulValue = 0;
				do
				{
					// number mod 10 alligned at bit position iBitsLeft and OR to output
                    ulValue |= (UInt32)((ulIN % 10) << iBitsLeft);

					// number divided 10
					ulIN /= 10;

					// position where the next number has to be aligned
					iBitsLeft += 4;

				} while (ulIN != 0);
			}

			 return ulValue;
		}
	}
}
