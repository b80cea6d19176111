using System;
using System.Iec61131Lib;
using Eclr;

namespace ProConOS_eCLR
{
    /// <summary>
    /// Selects between two inputs to give one output.
    /// </summary>
    /// <param name="G">Selector.</param>
    /// <param name="IN0">First option.</param>
    /// <param name="IN1">Second option.</param>
    /// <returns>First or second option.</returns>
    /// <remarks>Obsolete, please use SEL instead.</remarks>
    [System.Obsolete("Please use SEL instead.")]
    [FUNCTION("BOOL")] 
	static public class SEL_BOOL
	{
		/// <summary>
		/// G FALSE selects IN0 and G TRUE selects IN1.
		/// </summary>
		static public bool __Process([VAR_INPUT("BOOL")] bool G, [VAR_INPUT("BOOL")] bool IN0, [VAR_INPUT("BOOL")] bool IN1)
		{
			bool result;
			if (G)
			{
				result = IN1;
			}
			else
			{
				result = IN0;
			}
			return result;
		}
	}

	/// <summary>
    /// Selects between two inputs to give one output.
	/// </summary>
    /// <param name="G">Selector.</param>
    /// <param name="IN0">First option.</param>
    /// <param name="IN1">Second option.</param>
    /// <returns>First or second option.</returns>
    /// <remarks>Obsolete, please use SEL instead.</remarks>
    [System.Obsolete("Please use SEL instead.")]
	[FUNCTION("BYTE")]
	static public class SEL_BYTE 
	{
		/// <summary>
		/// G FALSE selects IN0 and G TRUE selects IN1.
		/// </summary>
		static public byte __Process([VAR_INPUT("BOOL")] bool G, [VAR_INPUT("BYTE")] byte IN0, [VAR_INPUT("BYTE")] byte IN1)
		{
			byte result;
			if (G)
			{
				result = IN1;
			}
			else
			{
				result = IN0;
			}
			return result;
		}
	}

    /// <summary>
    /// Selects between two inputs to give one output.
    /// </summary>
    /// <param name="G">Selector.</param>
    /// <param name="IN0">First option.</param>
    /// <param name="IN1">Second option.</param>
    /// <returns>First or second option.</returns>
    /// <remarks>Obsolete, please use SEL instead.</remarks>
    [System.Obsolete("Please use SEL instead.")]
    [FUNCTION("DINT")]
	static public class SEL_DINT
	{
		/// <summary>
		/// G FALSE selects IN0 and G TRUE selects IN1.
		/// </summary>
		static public Int32 __Process([VAR_INPUT("BOOL")] bool G, [VAR_INPUT("DINT")] Int32 IN0, [VAR_INPUT("DINT")] Int32 IN1)
		{
			Int32 result;
			if (G)
			{
				result = IN1;
			}
			else
			{
				result = IN0;
			}
			return result;
		}
	}

	/// <summary>
    /// Selects between two inputs to give one output.
	/// </summary>
    /// <param name="G">Selector.</param>
    /// <param name="IN0">First option.</param>
    /// <param name="IN1">Second option.</param>
    /// <returns>First or second option.</returns>
    /// <remarks>Obsolete, please use SEL instead.</remarks>
    [System.Obsolete("Please use SEL instead.")]
	[FUNCTION("DWORD")]
	static public class SEL_DWORD
	{
		/// <summary>
		/// G FALSE selects IN0 and G TRUE selects IN1.
		/// </summary>
		static public UInt32 __Process([VAR_INPUT("BOOL")] bool G, [VAR_INPUT("DWORD")] UInt32 IN0, [VAR_INPUT("DWORD")] UInt32 IN1)
		{
			UInt32 result;
			if (G)
			{
				result = IN1;
			}
			else
			{
				result = IN0;
			}
			return result;
		}
	}

	/// <summary>
    /// Selects between two inputs to give one output.
	/// </summary>
    /// <param name="G">Selector.</param>
    /// <param name="IN0">First option.</param>
    /// <param name="IN1">Second option.</param>
    /// <returns>First or second option.</returns>
    /// <remarks>Obsolete, please use SEL instead.</remarks>
    [System.Obsolete("Please use SEL instead.")]
	[FUNCTION("INT")]
	static public class SEL_INT 
	{
		/// <summary>
		/// G FALSE selects IN0 and G TRUE selects IN1.
		/// </summary>
		static public Int16 __Process([VAR_INPUT("BOOL")] bool G, [VAR_INPUT("INT")] Int16 IN0, [VAR_INPUT("INT")] Int16 IN1)
		{
			Int16 result;
			if (G)
			{
				result = IN1;
			}
			else
			{
				result = IN0;
			}
			return result;
		}
	}

	/// <summary>
    /// Selects between two inputs to give one output.
	/// </summary>
    /// <param name="G">Selector.</param>
    /// <param name="IN0">First option.</param>
    /// <param name="IN1">Second option.</param>
    /// <returns>First or second option.</returns>
    /// <remarks>Obsolete, please use SEL instead.</remarks>
    [System.Obsolete("Please use SEL instead.")]
	[FUNCTION("REAL")]
	static public class SEL_REAL
	{
		/// <summary>
		/// G FALSE selects IN0 and G TRUE selects IN1.
		/// </summary>
		static public float __Process([VAR_INPUT("BOOL")] bool G, [VAR_INPUT("REAL")] float IN0, [VAR_INPUT("REAL")] float IN1)
		{
			float result;
			if (G)
			{
				result = IN1;
			}
			else
			{
				result = IN0;
			}
			return result;
		}
	}

	/// <summary>
    /// Selects between two inputs to give one output.
	/// </summary>
    /// <returns>First or second option.</returns>
    /// <param name="G">Selector.</param>
    /// <param name="IN0">First option.</param>
    /// <param name="IN1">Second option.</param>
    /// <remarks>Obsolete, please use SEL instead.</remarks>
    [System.Obsolete("Please use SEL instead.")]
	[FUNCTION("SINT")]
	static public class SEL_SINT
	{
		/// <summary>
		/// G FALSE selects IN0 and G TRUE selects IN1.
		/// </summary>
		static public sbyte __Process([VAR_INPUT("BOOL")] bool G, [VAR_INPUT("SINT")] sbyte IN0, [VAR_INPUT("SINT")] sbyte IN1)
		{
			sbyte result;
			if (G)
			{
				result = IN1;
			}
			else
			{
				result = IN0;
			}
			return result;
		}
	}

	/// <summary>
    /// Selects between two inputs to give one output.
	/// </summary>
    /// <param name="SEL_STRING">Output.</param>
    /// <param name="G">Selector.</param>
    /// <param name="IN0">First option.</param>
    /// <param name="IN1">Second option.</param>
    /// <remarks>Obsolete, please use SEL instead.</remarks>
    [System.Obsolete("Please use SEL instead.")]
	[FUNCTION("STRING")]
	static public class SEL_STRING
	{
		/// <summary>
		/// G FALSE selects IN0 and G TRUE selects IN1. The chosen string is copied into the output
		/// only if it fits.
		/// </summary>
		static public void __Process(ref IecStringEx SEL_STRING, [VAR_INPUT("BOOL")] bool G, [VAR_INPUT("STRING", true)] ref IecStringEx IN0, [VAR_INPUT("STRING", true)] ref IecStringEx IN1)
		{
			if(G == true)
			{
				// If IN1 is longer than the output's capacity, a fatal string overflow is logged,
				// the cycle is aborted and no copy is made.
				if(IN1.currentLength > SEL_STRING.maximumLength)
				{
					// exception: string overflow
					ErrorLog.SetError(conErr.ERR_FATAL, 
						conErr.ERR_GENERIC_STRINGOVERFLOW, Eclr.Pcos.PcosDomain.GetHandle()); 
					Eclr.Pcos.PcosDomain.Abort(conErrType.ERR_APPLICATION);

				}
				else IecStringEx.Copy(ref IN1, ref SEL_STRING);
			
			}
			else
			{
				// If IN0 is longer than the output's capacity, a fatal string overflow is logged,
				// the cycle is aborted and no copy is made.
				if(IN0.currentLength > SEL_STRING.maximumLength)
				{
					// exception: string overflow
					ErrorLog.SetError(conErr.ERR_FATAL, 
						conErr.ERR_GENERIC_STRINGOVERFLOW, Eclr.Pcos.PcosDomain.GetHandle()); 
					Eclr.Pcos.PcosDomain.Abort(conErrType.ERR_APPLICATION);
				}
				else IecStringEx.Copy(ref IN0, ref SEL_STRING);
			}
		}
	}

	/// <summary>
    /// Selects between two inputs to give one output.
	/// </summary>
    /// <param name="G">Selector.</param>
    /// <param name="IN0">First option.</param>
    /// <param name="IN1">Second option.</param>
    /// <remarks>Obsolete, please use SEL instead.</remarks>
    [System.Obsolete("Please use SEL instead.")]
	[FUNCTION("TIME")]
	static public class SEL_TIME 
	{
		/// <summary>
		/// G FALSE selects IN0 and G TRUE selects IN1. TIME is carried as UInt32.
		/// </summary>
		static public UInt32 __Process([VAR_INPUT("BOOL")] bool G, [VAR_INPUT("TIME")] UInt32 IN0, [VAR_INPUT("TIME")] UInt32 IN1)
		{
			UInt32 result;
			if (G)
			{
				result = IN1;
			}
			else
			{
				result = IN0;
			}
			return result;
		}
	}

	/// <summary>
    /// Selects between two inputs to give one output.
	/// </summary>
    /// <param name="G">Selector.</param>
    /// <param name="IN0">First option.</param>
    /// <param name="IN1">Second option.</param>
    /// <remarks>Obsolete, please use SEL instead.</remarks>
    [System.Obsolete("Please use SEL instead.")]
	[FUNCTION("WORD")]
	static public class SEL_WORD
	{
		/// <summary>
		/// G FALSE selects IN0 and G TRUE selects IN1.
		/// </summary>
		static public UInt16 __Process([VAR_INPUT("BOOL")] bool G, [VAR_INPUT("WORD")] UInt16 IN0, [VAR_INPUT("WORD")] UInt16 IN1)
		{
			UInt16 result;
			if (G)
			{
				result = IN1;
			}
			else
			{
				result = IN0;
			}
			return result;
		}
	}
}
