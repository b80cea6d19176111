using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{/// <summary>
 /// Bitwise ROL, rotates the bits of the input and stores the result to a.
 /// </summary>
    /// <param name="IN">Argument.</param>
    /// <param name="N">Number of rotations.</param>
    /// <remarks>Obsolete, please use ROL instead.</remarks>
    [System.Obsolete("Please use ROL instead.")]
	[FUNCTION("BYTE")]
	static public class ROL_BYTE
	{
		/// <summary>
		/// A negative N gives 0; otherwise bits shifted out on the left re-enter on the right.
		/// </summary>
		static public Byte __Process([VAR_INPUT("BYTE")] Byte IN, [VAR_INPUT("INT")] Int16 N)
		{
			Byte a;
			if (N < 0)
			{
				a = 0;
			}
			else
			{
				// IN is promoted to int, so the Byte cast drops bits above bit 7. For example,
				// 0x81 with N=1 gives 0x02 | 0x01 = 0x03.
				a = (Byte)(IN << (N % 8) | IN >> (8 - N % 8));
			}
			return a;
		}
	}

	/// <summary>
    /// Bitwise ROL, rotates the bits of the input and stores the result to a.
	/// </summary>
    /// <param name="IN">Argument.</param>
    /// <param name="N">Number of rotations.</param>
    /// <remarks>Obsolete, please use ROL instead.</remarks>
    [System.Obsolete("Please use ROL instead.")]
	[FUNCTION("DWORD")]
	static public class ROL_DWORD
	{
		static public UInt32 __Process([VAR_INPUT("DWORD")] UInt32 IN, [VAR_INPUT("INT")] Int16 N)
		{
			UInt32 a;
			if (N < 0)
			{
				a = 0;
			}
			else
			{
                // Shift counts on UInt32 use only the low five bits of the count.
                a = IN << N | IN >> (32 - N);
			}
			return a;
		}
	}

	/// <summary>
    /// Bitwise ROL, rotates the bits of the input and stores the result to a.
    /// </summary>
    /// <param name="IN">Argument.</param>
    /// <param name="N">Number of rotations.</param>
    /// <remarks>Obsolete, please use ROL instead.</remarks>
    [System.Obsolete("Please use ROL instead.")]
	[FUNCTION("WORD")]
	static public class ROL_WORD
	{
		static public UInt16 __Process([VAR_INPUT("WORD")] UInt16 IN, [VAR_INPUT("INT")] Int16 N)
		{
			UInt16 a;
			if (N < 0)
			{
				a = 0;
			}
			else
			{
                // The UInt16 cast drops the bits shifted above bit 15. For example, 0x8001 with
                // N=1 gives 0x0003.
                a = (UInt16)(IN << (N % 16) | IN >> (16 - N % 16));
			}
			return a;
		}
	}
}
