/*
 * Converts an unsigned 16-bit value to text by passing its address, tagged as UINT, with an
 * optional format string to the shared formatter.
 */
using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
  [FUNCTION("STRING")]
  [Obsolete("Please use TO_STRING instead")]
  static public class UINT_TO_STRING
  {
    static public unsafe void __Process(ref IecStringEx UINT_TO_STRING, [VAR_INPUT("UINT")] ushort IN, [VAR_INPUT("STRING", true)] ref IecStringEx FORMAT)
    {
      ushort inValue = IN;
      FWUtils.ValueToString(ref UINT_TO_STRING, FWUtils.IecType.UINT, ref FORMAT, &inValue);
    }
  }
}
