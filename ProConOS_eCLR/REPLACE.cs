/*
 * Overwrites L characters of IN1 with the whole of IN2 and writes the result into the REPLACE
 * output string. The overwrite starts at the 1-based position P. L and P are first narrowed to
 * 16-bit values. A chain of checks then picks the first error that applies. Only if none applies
 * is the output built from IN1's prefix, IN1's tail after the replaced range and IN2. Any error
 * leaves the output empty, logs the error and aborts the domain.
 */
using System;
using System.Iec61131Lib;
using Eclr;
namespace ProConOS_eCLR
{
    /// <summary>
    /// Replaces characters in a string.
    /// </summary>
    [FUNCTION("STRING")]
    static public class REPLACE
    {


        /// <summary>
        /// Process REPLACE function.
        /// </summary> 
        /// <param name="REPLACE">IN1 with replaced characters.</param>
        /// <param name="IN1">Input string.</param>
        /// <param name="IN2">Replacement string.</param>
        /// <param name="L">Number of replaced characters.</param>
        /// <param name="P">Position of replacement.</param>
        unsafe static public void __Process(ref IecStringEx REPLACE,
                                            [VAR_INPUT("STRING", true)] ref IecStringEx IN1,
                                            [VAR_INPUT("STRING", true)] ref IecStringEx IN2,
                                            [VAR_INPUT("ANY_INT", true)] ref Any L,
                                            [VAR_INPUT("ANY_INT", true)] ref Any P)
        {
            byte* pValue = REPLACE.GetIecString();
            byte* pIN2   = IN2.GetIecString();
            // Set inside the overflow test as IN1 length minus L plus IN2 length. For example, IN1
            // "ABCDE", L 2 and IN2 "xyz" give 6, which must not exceed REPLACE.maximumLength.
            short iLength;

            ushort usErrBaseId  = 0;
            ushort usErrAddId   = 0;

            Int16 iL, iP = 0;
            // Both ANY_INT inputs must pass CheckAnyIntLimited; the check on P runs only if the
            // check on L passes.
            Boolean bResult = FWUtils.CheckAnyIntLimited(ref L, out iL) &&
                              FWUtils.CheckAnyIntLimited(ref P, out iP);

            if (bResult == false)
            {
                usErrAddId  = conErrType.ERR_GENERIC;
                usErrBaseId = conErr.ERR_GENERIC_OUTOFRANGE;
            }
            else if ((iLength = (Int16) (IN1.currentLength - iL + IN2.currentLength)) > REPLACE.maximumLength)
            {
                // exception: string overflow
                usErrAddId  = conErrType.ERR_GENERIC;
                usErrBaseId = conErr.ERR_GENERIC_STRINGOVERFLOW;
            }
            else if (pValue == pIN2)
            {
                // in STRING REPLACE cannot be IN2.
                usErrAddId  = conErrType.ERR_GENERIC;
                // Using IN2's buffer as the output is rejected, because the tail copy below would
                // overwrite IN2 before IN2 is copied.
                usErrBaseId = conErr.ERR_GENERIC_SELFREFERENCE;
            }
            else if (IN1.currentLength < iL + iP - 1)
            {
                usErrAddId  = conErrType.ERR_GENERIC;
                // Characters P through P+L-1 must lie inside IN1; IN1 of length 5 with P 4 and L 3
                // needs 6 characters and fails.
                usErrBaseId = conErr.ERR_GENERIC_NOCONTENT;
            }
            else if (iP <= 0)
            {
                usErrAddId  = conErrType.ERR_GENERIC;
                // P is 1-based, so 0 or a negative P is rejected.
                usErrBaseId = conErr.ERR_GENERIC_BADCALLPARA;
            }
            else if (iL < 0)
            {
                usErrAddId  = conErrType.ERR_GENERIC;
                usErrBaseId = conErr.ERR_GENERIC_BADCALLPARA;
            }
            else
            {
                byte* pIN1 = IN1.GetIecString();
                // When the output is IN1 itself, the prefix is already in place. Only the tail is
                // moved, and it is moved before IN2 is written so that a longer IN2 cannot
                // overwrite tail characters not yet moved.
                if (pValue == pIN1)
                {
                    // FWUtils.MemCopy is the call RIGHT uses when the source and target buffers
                    // overlap.
                    FWUtils.MemCopy(pValue + iP + IN2.currentLength - 1,
                                    pIN1 + iP + iL - 1,
                                    (Int16)(IN1.currentLength - iP - iL + 1));
                }
                else
                {
                    // With IN1 "ABCDE", P 2, L 2 and IN2 "xyz", the prefix is "A" (1 byte) and the
                    // tail "DE" (5-2-2+1 = 2 bytes) moves from offset 3 to offset 4. IN2 then
                    // lands at offset 1, giving "AxyzDE".
                    Helper.Copy(pValue, pIN1, (uint)(iP - 1));
                    Helper.Copy(pValue + iP + IN2.currentLength - 1, pIN1 + iP + iL - 1, (uint)(IN1.currentLength - iP - iL + 1));
                }

                Helper.Copy((pValue + iP - 1), pIN2, (uint)(IN2.currentLength));
                // The terminator is written at the computed length only after all copies are done.
                pValue[iLength] = 0;
                REPLACE.currentLength = iLength;
            }

            if (usErrBaseId != conErr.ERR_OK)
            {
                // On any error the output becomes an empty string before the error is logged and
                // the cycle is aborted with ERR_APPLICATION.
                REPLACE.currentLength = 0;
                *pValue = 0;
                ErrorLog.SetError(usErrAddId, usErrBaseId, Eclr.Pcos.PcosDomain.GetHandle());
                Eclr.Pcos.PcosDomain.Abort(conErrType.ERR_APPLICATION);
            }
        }
    }
}
