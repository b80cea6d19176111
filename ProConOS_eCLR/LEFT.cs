/*
 * Copies the first IN2 characters of IN1 into the LEFT output string. IN2 may be any integer type.
 * Its value is read according to its runtime type and squeezed into a short before the length
 * checks run. On any failure the output is emptied, the error is logged against the current domain
 * and the domain is aborted.
 */
namespace ProConOS_eCLR
{
    using ProConOS_eCLR;
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("STRING")]
    public static class LEFT
    {
        public unsafe static void __Process(ref IecStringEx LEFT, [VAR_INPUT("STRING", true)] ref IecStringEx IN1, [VAR_INPUT("ANY_INT", true)] ref Any IN2)
        {
            byte* iecString = LEFT.GetIecString();
            ushort errorCode = 0;
            ushort errorType = 0;
            short length = 0;
            // Unsigned values above 0x7fff become 0x7fff. Signed 32 and 64-bit values become
            // 0x7fff above that limit and -32767 below -32768. So oversized counts fail later as
            // overflow and large negative counts as a bad parameter. Any non-integer type gives an
            // out-of-range error.
            switch (Eclr.Helper.GetType(IN2.pRuntimeTypeHandle))
            {
                case FWUtils.INT8:
                    length = *(((sbyte*) IN2.pValue));
                    break;

                case FWUtils.UINT8:
                    length = *(((byte*) IN2.pValue));
                    break;

                case FWUtils.INT16:
                    length = *(((short*) IN2.pValue));
                    break;

                case FWUtils.UINT16:
                    length = (*(((ushort*) IN2.pValue)) <= 0x7fff) ? ((short) (*(((ushort*) IN2.pValue)))) : ((short) 0x7fff);
                    break;

                case FWUtils.INT32:
                    length = (*(((int*) IN2.pValue)) <= 0x7fff) ? ((*(((int*) IN2.pValue)) >= -32768) ? ((short) (*(((int*) IN2.pValue)))) : ((short) -32767)) : ((short) 0x7fff);
                    break;

                case FWUtils.UINT32:
                    length = (*(((uint*) IN2.pValue)) <= 0x7fff) ? ((short) (*(((uint*) IN2.pValue)))) : ((short) 0x7fff);
                    break;

                case FWUtils.INT64:
                    length = (*(((long*) IN2.pValue)) <= 0x7fff) ? ((*(((long*) IN2.pValue)) >= -32768L) ? ((short) (*(((long*) IN2.pValue)))) : ((short) -32767)) : ((short) 0x7fff);
                    break;

                case FWUtils.UINT64:
                    length = (*(((ulong*) IN2.pValue)) <= 0x7fff) ? ((short) (*(((ulong*) IN2.pValue)))) : ((short) 0x7fff);
                    break;

                default:
                    errorType = conErrType.ERR_GENERIC;
                    errorCode = conErr.ERR_GENERIC_OUTOFRANGE;
                    break;
            }
            if (errorCode == 0)
            {
                // Because of this check order, a count beyond the output capacity reports overflow
                // even if it also exceeds IN1's length. A negative count passes the first two
                // checks and is caught last.
                if (length > LEFT.maximumLength)
                {
                    errorType = conErrType.ERR_GENERIC;
                    errorCode = conErr.ERR_GENERIC_STRINGOVERFLOW;
                }
                else if (length > IN1.currentLength)
                {
                    errorType = conErrType.ERR_GENERIC;
                    errorCode = conErr.ERR_GENERIC_NOCONTENT;
                }
                else if (length < 0)
                {
                    errorType = conErrType.ERR_GENERIC;
                    errorCode = conErr.ERR_GENERIC_BADCALLPARA;
                }
                else
                {
                    byte* sourceBuffer = IN1.GetIecString();
                    // When the output is IN1's own buffer the prefix is already in place, so
                    // writing the terminator alone truncates it. Example: "HELLO" with 3 gives
                    // "HEL" and length 3.
                    if (iecString != sourceBuffer)
                    {
                        Eclr.Helper.Copy(iecString, sourceBuffer, (uint) length);
                    }
                    iecString[length] = 0;
                    LEFT.currentLength = length;
                }
            }
            if (errorCode != 0)
            {
                LEFT.currentLength = 0;
                iecString[0] = 0;
                Eclr.ErrorLog.SetError(errorType, errorCode, Eclr.Pcos.PcosDomain.GetHandle());
                Eclr.Pcos.PcosDomain.Abort(conErrType.ERR_APPLICATION);
            }
        }
    }
}
