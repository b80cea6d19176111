/*
 * Clamps the IN string between MN and MX by FWUtils.StringCompare order and copies the chosen
 * string into the output. On a length failure the output is emptied, the error is logged against
 * the current domain and the domain is aborted.
 */
namespace ProConOS_eCLR
{
    using ProConOS_eCLR;
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("STRING"), Obsolete("Please use LIMIT instead.")]
    public static class LIMIT_STRING
    {
        public unsafe static void __Process(ref IecStringEx LIMIT_STRING, [VAR_INPUT("STRING", true)] ref IecStringEx MN, [VAR_INPUT("STRING", true)] ref IecStringEx IN, [VAR_INPUT("STRING", true)] ref IecStringEx MX)
        {
            ushort errorCode = 0;
            ushort errorType = 0;
            byte* iecString = LIMIT_STRING.GetIecString();
            byte* bufferToCopy = IN.GetIecString();
            short length = IN.currentLength;
            // The MX comparison uses whichever buffer was left after the MN step, so when MN
            // orders above MX the result is MX. The length always follows the chosen buffer.
            if (FWUtils.StringCompare(bufferToCopy, MN.GetIecString()) < 0)
            {
                bufferToCopy = MN.GetIecString();
                length = MN.currentLength;
            }
            if (FWUtils.StringCompare(bufferToCopy, MX.GetIecString()) > 0)
            {
                bufferToCopy = MX.GetIecString();
                length = MX.currentLength;
            }
            // The chosen string must fit the output capacity. Only then is its length stored, its
            // bytes copied and the terminator written at that length.
            if (length > LIMIT_STRING.maximumLength)
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_STRINGOVERFLOW;
            }
            else if (length < 0)
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_NOCONTENT;
            }
            else
            {
                LIMIT_STRING.currentLength = length;
                Eclr.Helper.Copy(iecString, bufferToCopy, (uint) length);
                iecString[length] = 0;
            }
            if (errorCode != 0)
            {
                LIMIT_STRING.currentLength = 0;
                iecString[0] = 0;
                Eclr.ErrorLog.SetError(errorType, errorCode, Eclr.Pcos.PcosDomain.GetHandle());
                Eclr.Pcos.PcosDomain.Abort(conErrType.ERR_APPLICATION);
            }
        }
    }
}
