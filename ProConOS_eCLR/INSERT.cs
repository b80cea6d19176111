/*
 * Inserts the IN2 text into IN1 after its first P characters and writes the result to the INSERT
 * output string. The checks run in a fixed order and the first one that fails sets the error. On
 * any failure the output is emptied, the error is logged against the current domain and the domain
 * is aborted with ERR_APPLICATION.
 */
namespace ProConOS_eCLR
{
    using System.Iec61131Lib;
    using System.Runtime.CompilerServices;

    [FUNCTION("STRING")]
    public static class INSERT
    {
        public unsafe static void __Process(ref IecStringEx INSERT, [VAR_INPUT("STRING", true)] ref IecStringEx IN1, [VAR_INPUT("STRING", true)] ref IecStringEx IN2, [VAR_INPUT("ANY_INT", true)] ref Any P)
        {
            byte* bufferToInsert = IN2.GetIecString();
            byte* iecString = INSERT.GetIecString();
            short totalLength;
            ushort errorCode = 0;
            ushort errorType = 0;
            short position;
            // P must convert to a short through CheckAnyIntLimited. Both lengths together must fit
            // the output capacity. The output may not share IN2's buffer, because IN2 is read only
            // after the output has been rewritten.
            if (!FWUtils.CheckAnyIntLimited(ref P, out position))
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_OUTOFRANGE;
            }
            else if ((totalLength = (short) (IN1.currentLength + IN2.currentLength)) > INSERT.maximumLength)
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_STRINGOVERFLOW;
            }
            else if (iecString == bufferToInsert)
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_SELFREFERENCE;
            }
            else if (IN1.currentLength < position)
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_NOCONTENT;
            }
            else if (position < 0)
            {
                errorType = conErrType.ERR_GENERIC;
                errorCode = conErr.ERR_GENERIC_BADCALLPARA;
            }
            else
            {
                byte* sourceBuffer = IN1.GetIecString();
                // Example: IN1 "ABCD", IN2 "xy" and P 2 give "AB", then "CD" moved to offset 4,
                // then "xy" at offset 2, so the result is "ABxyCD" with length 6. When the output
                // is IN1's own buffer, the prefix is already in place and only the tail is shifted
                // right.
                if (iecString != sourceBuffer)
                {
                    Eclr.Helper.Copy(iecString, sourceBuffer, (uint) position);
                    Eclr.Helper.Copy(iecString + position + IN2.currentLength, sourceBuffer + position, (uint) (IN1.currentLength - position));
                }
                else
                {
                    FWUtils.MemCopy(iecString + position + IN2.currentLength, sourceBuffer + position, (short) (IN1.currentLength - position));
                }
                // IN2 is written last, after the tail has been moved out of the gap, so the tail
                // bytes are not overwritten before they move.
                Eclr.Helper.Copy(iecString + position, bufferToInsert, (uint) IN2.currentLength);
                iecString[totalLength] = 0;
                INSERT.currentLength = totalLength;
            }
            if (errorCode != 0)
            {
                INSERT.currentLength = 0;
                iecString[0] = 0;
                Eclr.ErrorLog.SetError(errorType, errorCode, Eclr.Pcos.PcosDomain.GetHandle());
                Eclr.Pcos.PcosDomain.Abort(conErrType.ERR_APPLICATION);
            }
        }
    }
}
