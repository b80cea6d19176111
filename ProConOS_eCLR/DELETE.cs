/*
 * Removes L characters from the IEC string IN, starting at the 1-based position P, and writes the
 * rest into DELETE. The checks run in order: L and P within the allowed integer range, result
 * length within DELETE's capacity, enough characters in IN, P positive, and L not negative. On any
 * failure the result is emptied, the error is logged and the eCLR module is aborted.
 */
using Eclr.Pcos;
using Eclr;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
	[FUNCTION("STRING")] 
	public static class DELETE
	{
		public static unsafe void __Process(
			ref IecStringEx DELETE, 
			[VAR_INPUT("STRING", true)] ref IecStringEx IN, 
			[VAR_INPUT("ANY_INT", true)] ref Any L, 
			[VAR_INPUT("ANY_INT", true)] ref Any P)
		{
			byte *pDLT = DELETE.GetIecString();
			short nLen;
			ushort nError = 0;
			ushort nErrorType = 0;

			short nL;
			short nP;
			if(!FWUtils.CheckAnyIntLimited(ref L, out nL) || !FWUtils.CheckAnyIntLimited(ref P, out nP))
			{
				nErrorType = conErrType.ERR_GENERIC;
				nError = conErr.ERR_GENERIC_OUTOFRANGE;
			}
			else if((nLen = (short)(IN.currentLength - nL)) > DELETE.maximumLength)
			{
				nErrorType = conErrType.ERR_GENERIC;
				nError = conErr.ERR_GENERIC_STRINGOVERFLOW;
			}
			else if(IN.currentLength < nL + nP - 1)
			{
				nErrorType = conErrType.ERR_GENERIC;
				nError = conErr.ERR_GENERIC_NOCONTENT;
			}
			else if(nP <= 0)
			{
				nErrorType = conErrType.ERR_GENERIC;
				nError = conErr.ERR_GENERIC_BADCALLPARA;
			}
			else if(nL < 0)
			{
				nErrorType = conErrType.ERR_GENERIC;
				nError = conErr.ERR_GENERIC_BADCALLPARA;
			}
			else
			{
  				// copy L1Old to DLT
				// copy L2Old to L1Old+p-1
				// set L1Old+L-1 to 0

				byte *pIN = IN.GetIecString();
				
				// When the output and input share a buffer, the prefix before P is already in
				// place, so only the tail is moved, using MemCopy.
				if (pDLT != pIN)
				{
  					// use Eclr.Helper.Copy() to avoid exceptions resulting from ifaces/SimpleIec_DynInvokes.cs.pcs:#ifdef STDEXT, 2808-2646347412
 					Eclr.Helper.Copy(pDLT, pIN, (uint) (nP - 1)); 
 					// Example: IN of length 10 with P=3 and L=4 copies 10-3-4+1 = 4 bytes, indexes
 					// 6 to 9, to index 2, and the new length is 6.
 					Eclr.Helper.Copy(pDLT + nP - 1, pIN + nP + nL - 1, (uint) (IN.currentLength - nP - nL + 1)); 
 				} 
  				else
  				{
					FWUtils.MemCopy(pDLT + nP - 1, pIN + nP + nL - 1, (short) (IN.currentLength - (nP + nL) + 1));
  				}
				// Terminates the result at its new length, here index 6 in the example above.
				pDLT[nLen] = 0;  
  				DELETE.currentLength = nLen;
			}
			
			if (nError != 0)
			{
				DELETE.currentLength = 0;
				*pDLT = 0;
				ErrorLog.SetError(nErrorType, nError, PcosDomain.GetHandle());
				PcosDomain.Abort((ushort) PcosDomain.AbortModuleClass.eCLR); // abort with error
			}
			
		}
	}
}
