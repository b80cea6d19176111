using System;
using System.Iec61131Lib;
using Eclr;
namespace ProConOS_eCLR
{
    /// <summary>
    /// Gives a string, consisting of the last IN2 characters.
    /// </summary>
    [FUNCTION("STRING")]
    static public class RIGHT 
    {

        /// <summary>
        /// Processes RIGHT function.
        /// </summary>
        /// <param name="RIGHT">Output string.</param>
        /// <param name="IN1">Input string.</param>
        /// <param name="IN2">Count of characters.</param>
        unsafe static public void __Process(ref IecStringEx RIGHT,
                                            [VAR_INPUT("STRING", true)] ref IecStringEx IN1,
                                            [VAR_INPUT("ANY_INT", true)] ref Any IN2)
        {
            byte* pValue = RIGHT.GetIecString();

            // abort if an error has occured.
            ushort usErrBaseId = 0;
            ushort usErrAddId  = 0;

            // Perform the processing of this function
            Int16 iIN2;
            // IN2 must fit the limited integer range before any comparison uses it.
            Boolean bResult = FWUtils.CheckAnyIntLimited(ref IN2, out iIN2);
            if (bResult == false)
            {
                usErrAddId  = conErrType.ERR_GENERIC;
                usErrBaseId = conErr.ERR_GENERIC_OUTOFRANGE;
            }
            else if (iIN2 > RIGHT.maximumLength)
            {
                // exception: string overflow
                usErrAddId  = conErrType.ERR_GENERIC;
                // The requested count may not exceed the output's capacity.
                usErrBaseId = conErr.ERR_GENERIC_STRINGOVERFLOW;
            }
            else if (iIN2 > IN1.currentLength)
            {
                usErrAddId  = conErrType.ERR_GENERIC;
                // The count cannot exceed the characters IN1 holds.
                usErrBaseId = conErr.ERR_GENERIC_NOCONTENT;
            }
            else if (iIN2 < 0)
            {
                usErrAddId  = conErrType.ERR_GENERIC;
                usErrBaseId = conErr.ERR_GENERIC_BADCALLPARA;
            }
            else   
            {
                // The source starts IN2 characters before the end of IN1. For length 5 and IN2=2,
                // indices 3 and 4 are copied.
                byte* pIN1  = IN1.GetIecString();

                // check for equal parameters, if strings do not
                // overlap, copy from right to left
                if (pValue != pIN1) Helper.Copy(pValue, pIN1 + IN1.currentLength - iIN2, (UInt32)(iIN2));
                // buffers overlap or AT parameter is used
                else                FWUtils.MemCopy(pValue, pIN1 + IN1.currentLength - iIN2, iIN2);

                // The terminator follows the copied characters, so IN2=0 yields an empty string.
                pValue[iIN2] = 0;
                RIGHT.currentLength = (short)(iIN2);
            }

            // stop IEC program cycle  
            if (usErrBaseId != conErr.ERR_OK)
            {
                // error
                RIGHT.currentLength = 0;
                *pValue = 0;
                // The error path leaves the output empty, logs the ids and aborts the IEC cycle.
                ErrorLog.SetError(usErrAddId, usErrBaseId, Eclr.Pcos.PcosDomain.GetHandle()); 
                Eclr.Pcos.PcosDomain.Abort(conErrType.ERR_APPLICATION);

            }
    
    
        }

    }
}
