/*
 * Copies L characters of IN, starting at the 1-based position P, into the MID output string. L and
 * P may be any integer type and are converted to shorts by FWUtils.CheckAnyIntLimited. On any
 * failure the output is emptied, the error is logged against the current domain and the domain is
 * aborted.
 */
namespace ProConOS_eCLR
{
    using ProConOS_eCLR;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("STRING")]
    public static class MID
    {
        public unsafe static void __Process(ref IecStringEx MID, [VAR_INPUT("STRING", true)] ref IecStringEx IN, [VAR_INPUT("ANY_INT", true)] ref Any L, [VAR_INPUT("ANY_INT", true)] ref Any P)
        {
            byte* iecString = MID.GetIecString();
            ushort errorCode = 0;
            ushort errorType = 0;
            short length;
            short position;
            if (!FWUtils.CheckAnyIntLimited(ref L, out length) || !FWUtils.CheckAnyIntLimited(ref P, out position))
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_OUTOFRANGE;
            }
            else if (length > MID.maximumLength)
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_STRINGOVERFLOW;
            }
            else if (((position + length) - 1) > IN.currentLength)
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_NOCONTENT;
            }
            else if (position <= 0)
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_BADCALLPARA;
            }
            else if (length < 0)
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_BADCALLPARA;
            }
            else
            {
                byte* sourceBuffer = IN.GetIecString();
                // When the output is IN's own buffer, the bytes move left within that same buffer,
                // and this case uses FWUtils.MemCopy instead of Helper.Copy.
                if (iecString != sourceBuffer)
                {
                    Eclr.Helper.Copy(iecString, sourceBuffer + (position - 1), (uint) length);
                }
                else
                {
                    FWUtils.MemCopy(iecString, sourceBuffer + (position - 1), length);
                }
                iecString[length] = 0;
                MID.currentLength = length;
            }
            if (errorCode != 0)
            {
                MID.currentLength = 0;
                iecString[0] = 0;
                Eclr.ErrorLog.SetError(errorType, errorCode, Eclr.Pcos.PcosDomain.GetHandle());
                Eclr.Pcos.PcosDomain.Abort(conErrType.ERR_APPLICATION);
            }
        }
    }
}
