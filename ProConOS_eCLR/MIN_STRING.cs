/*
 * Copies the smaller of two strings, by FWUtils.StringCompare order, into the MIN_STRING output.
 * IN1 is chosen when it orders before or equal to IN2, so equal strings copy IN1. On a length
 * failure the output is emptied, the error is logged against the current domain and the domain is
 * aborted.
 */
namespace ProConOS_eCLR
{
    using ProConOS_eCLR;
    using System;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("STRING"), Extensible(true), Obsolete("Please use MIN instead.")]
    public static class MIN_STRING
    {
        public unsafe static void __Process(ref IecStringEx MIN_STRING, [VAR_INPUT("STRING", true), NameVisible(false)] ref IecStringEx IN1, [NameVisible(false), VAR_INPUT("STRING", true)] ref IecStringEx IN2)
        {
            byte* iecString = MIN_STRING.GetIecString();
            byte* bufferToCopy = IN1.GetIecString();
            byte* otherBuffer = IN2.GetIecString();
            ushort errorCode = 0;
            ushort errorType = 0;
            if (FWUtils.StringCompare(bufferToCopy, otherBuffer) <= 0)
            {
                // The chosen string must fit the output capacity. Its length is stored before the
                // bytes are copied, and the terminator is written at that length.
                if (IN1.currentLength > MIN_STRING.maximumLength)
                {
                    errorType = conErrType.ERR_GENERIC;
                    errorCode = conErr.ERR_GENERIC_STRINGOVERFLOW;
                }
                else if (IN1.currentLength < 0)
                {
                    errorType = conErrType.ERR_GENERIC;
                    errorCode = conErr.ERR_GENERIC_NOCONTENT;
                }
                else
                {
                    MIN_STRING.currentLength = IN1.currentLength;
                    Eclr.Helper.Copy(iecString, bufferToCopy, (uint) IN1.currentLength);
                    iecString[IN1.currentLength] = 0;
                }
            }
            else if (IN2.currentLength > MIN_STRING.maximumLength)
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_STRINGOVERFLOW;
            }
            else if (IN2.currentLength < 0)
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_NOCONTENT;
            }
            else
            {
                MIN_STRING.currentLength = IN2.currentLength;
                Eclr.Helper.Copy(iecString, otherBuffer, (uint) IN2.currentLength);
                iecString[IN2.currentLength] = 0;
            }
            if (errorCode != 0)
            {
                MIN_STRING.currentLength = 0;
                iecString[0] = 0;
                Eclr.ErrorLog.SetError(errorType, errorCode, Eclr.Pcos.PcosDomain.GetHandle());
                Eclr.Pcos.PcosDomain.Abort(conErrType.ERR_APPLICATION);
            }
        }
    }
}
