/*
 * Converts an unsigned 8-bit value to text by passing its address, tagged as USINT, with an
 * optional format string to the shared formatter.
 */
using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
  [FUNCTION("STRING")]
  [Obsolete("Please use TO_STRING instead")]
  static public class USINT_TO_STRING
  {
    static public unsafe void __Process(ref IecStringEx USINT_TO_STRING, [VAR_INPUT("USINT")] byte IN, [VAR_INPUT("STRING", true)] ref IecStringEx FORMAT)
    {
      byte inValue = IN;
      FWUtils.ValueToString(ref USINT_TO_STRING, FWUtils.IecType.USINT, ref FORMAT, &inValue);
    }
  }
}
