/*
 * Converts a 16-bit bit-string value to text with the shared formatter, tagged as WORD, using an
 * optional format string.
 */
using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
  [FUNCTION("STRING")]
  [Obsolete("Please use TO_STRING instead")]
  static public class WORD_TO_STRING
  {
    static public unsafe void __Process(ref IecStringEx WORD_TO_STRING, [VAR_INPUT("WORD")] ushort IN, [VAR_INPUT("STRING", true)] ref IecStringEx FORMAT)
    {
      ushort inValue = IN;
      FWUtils.ValueToString(ref WORD_TO_STRING, FWUtils.IecType.WORD, ref FORMAT, &inValue);
    }
  }
}
