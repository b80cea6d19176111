/*
 * Decodes a 16-bit packed BCD word, one decimal digit per nibble, into signed integers of three
 * widths. A nibble above 9, or a result beyond the target's range, yields -1.
 */
using System;
using System.Iec61131Lib;

namespace ProConOS_eCLR
{
  [FUNCTION("DINT")]
  static public class W_BCD_TO_DINT
  {
    static public int __Process([NameVisible(false), VAR_INPUT("WORD")] ushort IN)
    {
      int retValue = -1;
      uint tmp = 0;
      ushort nibble = 0;
      ushort exp = 1;

      // Each pass adds the low nibble times its decimal weight, then shifts it out, so 0x1234
      // gives 4+30+200+1000 = 1234. There are at most four passes.
      while (IN!=0)
      {
        nibble = (ushort)(IN & 0x000f);
        // A nibble from A to F is not a BCD digit, so -1 comes back at once, dropping any partial
        // sum.
        if (nibble > 9)
        {
          return retValue;
        }
        tmp += ((uint)nibble * exp);
        exp *= 10;
        IN >>= (byte)4;
      }

      if (tmp <= Int32.MaxValue)
      {
        retValue = (int)tmp;
      }

      return retValue;
    }
  }

  [FUNCTION("INT")]
  static public class W_BCD_TO_INT
  {
    static public short __Process([NameVisible(false), VAR_INPUT("WORD")] ushort IN)
    {
      short retValue = -1;
      ushort tmp = 0;
      ushort nibble = 0;
      ushort exp = 1;

      while (IN != 0)
      {
        nibble = (ushort)(IN & 0x000f);
        if (nibble > 9)
        {
          return retValue;
        }
        tmp += (ushort)(nibble * exp);
        exp *= 10;
        IN >>= (byte)4;
      }

      if (tmp <= Int16.MaxValue)
      {
        retValue = (short)tmp;
      }

      return retValue;
    }
  }

  [FUNCTION("SINT")]
  static public class W_BCD_TO_SINT
  {
    static public sbyte __Process([VAR_INPUT("WORD"), NameVisible(false)] ushort IN)
    {
      sbyte retValue = -1;
      ushort tmp = 0;
      ushort nibble = 0;
      ushort exp = 1;

      while (IN != 0)
      {
        nibble = (ushort)(IN & 0x000f);
        if (nibble > 9)
        {
          return retValue;
        }
        tmp += (ushort)(nibble * exp);
        exp *= 10;
        IN >>= (byte)4;
      }

      // Four digits reach 9999, so inputs from 128 upward, such as 0x0128, return -1.
      if (tmp <= 127)
      {
        retValue = (sbyte)tmp;
      }

      return retValue;
    }
  }
}
