/*
 * Converts an unsigned 32-bit value to text by passing its address, tagged as UDINT, with an
 * optional format string to the shared formatter.
 */
using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
  [FUNCTION("STRING")]
  [Obsolete("Please use TO_STRING instead")]
  static public class UDINT_TO_STRING
  {
    static public unsafe void __Process(ref IecStringEx UDINT_TO_STRING, [VAR_INPUT("UDINT")] uint IN, [VAR_INPUT("STRING", true)] ref IecStringEx FORMAT)
    {
      uint inValue = IN;
      FWUtils.ValueToString(ref UDINT_TO_STRING, FWUtils.IecType.UDINT, ref FORMAT, &inValue);
    }
  }
}
