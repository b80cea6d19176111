using System;
using System.Iec61131Lib;
using Eclr;
namespace ProConOS_eCLR
{
	/// <summary>
    /// Converts a real value to integer by truncating.
	/// </summary>
	[FUNCTION("ANY_INT")]
	static public class TRUNC
	{
		/// <summary>
        /// Processes TRUNC function.
		/// </summary>
        /// <param name="TRUNC">Variable for containing the converted value of IN.</param>
        /// <param name="IN">The value to convert.</param>
        unsafe static public void __Process(ref Any TRUNC,
                                            [VAR_INPUT("ANY_REAL", true), NameVisibleAttribute(false)] ref Any IN)
		{
			UInt16 usTRUNC = (Helper.IsEnum(TRUNC.pRuntimeTypeHandle)) ?
							 Helper.GetEnumUnderlyingType(TRUNC.pRuntimeTypeHandle):
							 Helper.GetType(TRUNC.pRuntimeTypeHandle);
		
			if (IN.nLength == sizeof(Single)) 
			{
				Single fIN = *(Single*)IN.pValue;
				
				if (usTRUNC == FWUtils.INT8)
				{
					*(SByte*)TRUNC.pValue = (SByte) fIN;
				}
				else if (usTRUNC == FWUtils.UINT8)
				{
					*(Byte*)TRUNC.pValue = (Byte) fIN;
				}
				else if (usTRUNC == FWUtils.INT16)
				{
					*(Int16*)TRUNC.pValue = (Int16) fIN;
				}
				else if (usTRUNC == FWUtils.UINT16)
				{
					*(UInt16*)TRUNC.pValue = (UInt16) fIN;
				}
				else if (usTRUNC == FWUtils.INT32)
				{
					*(Int32*)TRUNC.pValue = (Int32) fIN;
				}
				else if (usTRUNC == FWUtils.UINT32)
				{
					*(UInt32*)TRUNC.pValue = (UInt32) fIN;
				}
				else if (usTRUNC == FWUtils.INT64)
				{
					*(Int64*)TRUNC.pValue = (Int64) fIN;
				}
#if BIT64
				else if (usTRUNC == FWUtils.UINT64 ||
						 usTRUNC == FWUtils.UINTPTR)
#else
				else if (usTRUNC == FWUtils.UINT64)
#endif
				{
					*(UInt64*)TRUNC.pValue = (UInt64) fIN;
				}
		

			}

			else if(IN.nLength == sizeof(Double))
			{
				Double dfIN = *(Double*)IN.pValue;
				
				if (usTRUNC == FWUtils.INT8)
				{
					*(SByte*)TRUNC.pValue = (SByte) dfIN;
				}
				else if (usTRUNC == FWUtils.UINT8)
				{
					*(Byte*)TRUNC.pValue = (Byte) dfIN;
				}
				else if (usTRUNC == FWUtils.INT16)
				{
					*(Int16*)TRUNC.pValue = (Int16) dfIN;
				}
				else if (usTRUNC == FWUtils.UINT16)
				{
					*(UInt16*)TRUNC.pValue = (UInt16) dfIN;
				}
				else if (usTRUNC == FWUtils.INT32)
				{
					*(Int32*)TRUNC.pValue = (Int32) dfIN;
				}
				else if (usTRUNC == FWUtils.UINT32)
				{
					*(UInt32*)TRUNC.pValue = (UInt32) dfIN;
				}
				else if (usTRUNC == FWUtils.INT64)
				{
					*(Int64*)TRUNC.pValue = (Int64) dfIN;
				}
#if BIT64
				else if (usTRUNC == FWUtils.UINT64 ||
						 usTRUNC == FWUtils.UINTPTR)
#else
				else if (usTRUNC == FWUtils.UINT64)
#endif
				{
					*(UInt64*)TRUNC.pValue = (UInt64) dfIN;
				}

			}

		}

        public static void __Process64(ref Any TRUNC,
                                            ref Any IN)
        {
            __Process(ref TRUNC, ref IN);
        }
	}
}
