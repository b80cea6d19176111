/*
 * Joins two IEC strings by copying IN1's bytes and then IN2's into CONCAT's buffer, ending with a
 * zero byte and an updated currentLength. If the combined length is greater than
 * CONCAT.maximumLength, it logs an IndexOutOfBounds error, aborts the domain with ERR_APPLICATION
 * and returns without writing.
 */
using System;
using System.Iec61131Lib;
																
namespace ProConOS_eCLR
{
    [FUNCTIONAttribute(("STRING")), ExtensibleAttribute(true)]
    public static class CONCAT{
        unsafe public static void __Process(ref IecStringEx CONCAT,[NameVisibleAttribute(false)]	[VAR_INPUT("STRING", true)]	ref IecStringEx IN1,[VAR_INPUT("STRING", true)]	[NameVisibleAttribute(false)]	ref IecStringEx IN2)
            {

                byte* IN1_Data = IN1.GetIecString();
                byte* IN2_Data = IN2.GetIecString();
                byte* CONCAT_Data = CONCAT.GetIecString();
                int lenA = IN1.currentLength;
                int lenB = IN2.currentLength;
                int index;

                if (CONCAT.maximumLength < (lenA + lenB))
                {
                    Eclr.ErrorLog.SetError((UInt16)Eclr.Pcos.IecComponentError.IndexOutOfBounds, (UInt16)Eclr.Pcos.LoggingComponents.Runtime, Eclr.Pcos.PcosDomain.GetHandle());
                    Eclr.Pcos.PcosDomain.Abort(conErrType.ERR_APPLICATION);				
                    return;
                }
                
                // The zero byte sits right after the joined text. For example, "AB" + "CDE" fills
                // indexes 0 to 4 and puts the zero at index 5.
                CONCAT_Data[lenA + lenB] = 0;
                // IN2 lands at offset lenA, so it follows IN1 directly, and an empty IN2 skips
                // this loop.
                for (index = lenB - 1; index >= 0; index--)
                    CONCAT_Data[lenA + index] = IN2_Data[index];

                for (index = lenA - 1; index >= 0; index--)
                    CONCAT_Data[index] = IN1_Data[index];

                /* store result currentLength*/
                CONCAT.currentLength = (short)(lenA + lenB);

            }
    }
}
