using System;
using System.Globalization;
using System.Iec61131Lib;
using System.Text;
using Eclr;
using Eclr.Pcos;

namespace ProConOS_eCLR
{
    /// <summary>
    /// The firmware helpers of the library: value and text conversions, string compare and copy,
    /// and the reading of ANY_INT arguments.
    /// </summary>
    public static unsafe class FWUtils
    {
        /// <summary>
        /// The types the conversions read and write; the signed integers come first.
        /// </summary>
        public enum IecType
        {
            SINT, INT, DINT, LINT, USINT, UINT, UDINT, ULINT, BYTE, WORD, DWORD, LWORD, REAL, LREAL, TIME
        }

        public const ushort INT8 = (ushort)Eclr.Type.SINT;
        public const ushort UINT8 = (ushort)Eclr.Type.USINT;
        public const ushort INT16 = (ushort)Eclr.Type.INT;
        public const ushort UINT16 = (ushort)Eclr.Type.UINT;
        public const ushort INT32 = (ushort)Eclr.Type.DINT;
        public const ushort UINT32 = (ushort)Eclr.Type.UDINT;
        public const ushort INT64 = (ushort)Eclr.Type.LINT;
        public const ushort UINT64 = (ushort)Eclr.Type.ULINT;

        private static readonly int[] Sizes = { 1, 2, 4, 8, 1, 2, 4, 8, 1, 2, 4, 8, 4, 8, 4 };
        private static readonly string[] TimeUnits = { "d", "h", "m", "s", "ms" };
        private static readonly uint[] TimeUnitMs = { 86400000, 3600000, 60000, 1000, 1 };

        /// <summary>
        /// Writes the value of a 1, 2 or 4 byte type as text to result, by FORMAT (see Format).
        /// </summary>
        public static void ValueToString(ref IecStringEx result, IecType type, ref IecStringEx format, void* value)
        {
            Store(ref result, Format(type, Read(ref format), value));
        }

        /// <summary>
        /// Writes the value of an 8 byte type as text to result, by FORMAT (see Format).
        /// </summary>
        public static void ValueToString64(ref IecStringEx result, IecType type, ref IecStringEx format, void* value)
        {
            Store(ref result, Format(type, Read(ref format), value));
        }

        /// <summary>
        /// Parses text as an IEC literal of a 1, 2 or 4 byte type into result; on failure result
        /// is left as it is.
        /// </summary>
        public static void StringToValue(void* result, IecType type, ref IecStringEx text)
        {
            Parse(result, type, Read(ref text).Trim());
        }

        /// <summary>
        /// Parses text as an IEC literal of an 8 byte type into result; on failure result is left
        /// as it is.
        /// </summary>
        public static void StringToValue64(void* result, IecType type, ref IecStringEx text)
        {
            Parse(result, type, Read(ref text).Trim());
        }

        /// <summary>
        /// Compares two zero-terminated strings byte by byte, with the sign of C's strcmp.
        /// </summary>
        public static int StringCompare(byte* first, byte* second)
        {
            while (*first != 0 && *first == *second)
            {
                first++;
                second++;
            }
            return *first - *second;
        }

        /// <summary>
        /// Reads an ANY_INT argument as INT: larger values give 32767, smaller ones -32767. False
        /// when the argument is no integer.
        /// </summary>
        public static bool CheckAnyIntLimited(ref Any value, out short limited)
        {
            long number;
            switch (Helper.GetType(value.pRuntimeTypeHandle))
            {
                case INT8: number = *(sbyte*)value.pValue; break;
                case UINT8: number = *(byte*)value.pValue; break;
                case INT16: number = *(short*)value.pValue; break;
                case UINT16: number = *(ushort*)value.pValue; break;
                case INT32: number = *(int*)value.pValue; break;
                case UINT32: number = *(uint*)value.pValue; break;
                case INT64: number = *(long*)value.pValue; break;
                case UINT64: number = *(ulong*)value.pValue > 0x7fff ? 0x7fff : (long)*(ulong*)value.pValue; break;
                default:
                    limited = 0;
                    return false;
            }
            limited = number > 0x7fff ? (short)0x7fff : number < -32768 ? (short)-32767 : (short)number;
            return true;
        }

        /// <summary>
        /// Copies count bytes; the buffers may overlap.
        /// </summary>
        public static void MemCopy(byte* destination, byte* source, short count)
        {
            if (destination < source)
            {
                for (int i = 0; i < count; i++)
                {
                    destination[i] = source[i];
                }
            }
            else
            {
                for (int i = count - 1; i >= 0; i--)
                {
                    destination[i] = source[i];
                }
            }
        }

        private static string Read(ref IecStringEx text)
        {
            byte* buffer = text.GetIecString();
            StringBuilder builder = new StringBuilder(text.currentLength);
            for (int i = 0; i < text.currentLength; i++)
            {
                builder.Append((char)buffer[i]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Stores text in result; null (a bad FORMAT) or text longer than the result logs the
        /// error and aborts the task.
        /// </summary>
        private static void Store(ref IecStringEx result, string text)
        {
            byte* buffer = result.GetIecString();
            ushort error = text == null ? conErr.ERR_GENERIC_BADCALLPARA : text.Length > result.maximumLength ? conErr.ERR_GENERIC_STRINGOVERFLOW : conErr.ERR_OK;
            if (error != conErr.ERR_OK)
            {
                result.currentLength = 0;
                *buffer = 0;
                ErrorLog.SetError(conErrType.ERR_GENERIC, error, PcosDomain.GetHandle());
                PcosDomain.Abort(conErrType.ERR_APPLICATION);
            }
            for (int i = 0; i < text.Length; i++)
            {
                buffer[i] = (byte)text[i];
            }
            buffer[text.Length] = 0;
            result.currentLength = (short)text.Length;
        }

        /// <summary>
        /// An empty FORMAT gives the plain text: decimal integers, the shortest exact real and a
        /// T# literal for TIME. Otherwise FORMAT is text with one C printf conversion
        /// %[-+ 0][width][.precision]c, c one of d i u x X o (integers and TIME in ms) or
        /// f e E g G (all types); %% gives a percent sign. Null when FORMAT is not of this form.
        /// </summary>
        private static string Format(IecType type, string format, void* value)
        {
            int bits = Sizes[(int)type] * 8;
            ulong raw = bits == 8 ? *(byte*)value : bits == 16 ? *(ushort*)value : bits == 32 ? *(uint*)value : *(ulong*)value;
            bool isSigned = type <= IecType.LINT;
            bool isReal = type == IecType.REAL || type == IecType.LREAL;
            long signedValue = (long)(raw << (64 - bits)) >> (64 - bits);
            double real = type == IecType.REAL ? *(float*)value : type == IecType.LREAL ? *(double*)value : isSigned ? signedValue : (double)raw;
            if (format.Length == 0)
            {
                if (type == IecType.TIME)
                {
                    return TimeText((uint)raw);
                }
                if (isReal)
                {
                    return type == IecType.REAL ? ((float)real).ToString("R", CultureInfo.InvariantCulture) : real.ToString("R", CultureInfo.InvariantCulture);
                }
                return isSigned ? signedValue.ToString(CultureInfo.InvariantCulture) : raw.ToString(CultureInfo.InvariantCulture);
            }

            StringBuilder text = new StringBuilder();
            int conversions = 0;
            int pos = 0;
            while (pos < format.Length)
            {
                char c = format[pos++];
                if (c != '%')
                {
                    text.Append(c);
                    continue;
                }
                if (pos < format.Length && format[pos] == '%')
                {
                    text.Append(format[pos++]);
                    continue;
                }
                string flags = "";
                while (pos < format.Length && "-+ 0".IndexOf(format[pos]) >= 0)
                {
                    flags += format[pos++];
                }
                int width = Number(format, ref pos);
                int precision = -1;
                if (pos < format.Length && format[pos] == '.')
                {
                    pos++;
                    precision = Number(format, ref pos);
                }
                if (pos == format.Length)
                {
                    return null;
                }
                char conversion = format[pos++];
                bool negative = false;
                string digits;
                switch (conversion)
                {
                    case 'd':
                    case 'i':
                    case 'u':
                    case 'x':
                    case 'X':
                    case 'o':
                        if (isReal)
                        {
                            return null;
                        }
                        negative = (conversion == 'd' || conversion == 'i') && signedValue < 0 && isSigned;
                        digits = "diu".IndexOf(conversion) >= 0 ? (negative ? (ulong)-signedValue : raw).ToString(CultureInfo.InvariantCulture) : Convert.ToString((long)raw, conversion == 'o' ? 8 : 16);
                        digits = (conversion == 'X' ? digits.ToUpperInvariant() : digits).PadLeft(Math.Max(precision, 0), '0');
                        break;
                    case 'f':
                    case 'e':
                    case 'E':
                    case 'g':
                    case 'G':
                        negative = real < 0;
                        precision = precision < 0 ? 6 : precision;
                        string pattern = conversion == 'f' ? "F" + precision
                            : conversion == 'g' || conversion == 'G' ? conversion.ToString() + Math.Max(precision, 1)
                            : (precision == 0 ? "0" : "0." + new string('0', precision)) + conversion + "+00";
                        digits = Math.Abs(real).ToString(pattern, CultureInfo.InvariantCulture);
                        break;
                    default:
                        return null;
                }
                string sign = negative ? "-" : flags.Contains("+") ? "+" : flags.Contains(" ") ? " " : "";
                if (flags.Contains("-"))
                {
                    text.Append((sign + digits).PadRight(width));
                }
                else if (flags.Contains("0"))
                {
                    text.Append(sign + new string('0', Math.Max(width - sign.Length - digits.Length, 0)) + digits);
                }
                else
                {
                    text.Append((sign + digits).PadLeft(width));
                }
                conversions++;
            }
            return conversions == 1 ? text.ToString() : null;
        }

        private static int Number(string text, ref int pos)
        {
            int number = 0;
            while (pos < text.Length && char.IsDigit(text[pos]))
            {
                number = number * 10 + text[pos++] - '0';
            }
            return number;
        }

        /// <summary>
        /// A TIME in ms as a literal such as T#1h2m3s4ms (T#0ms for zero).
        /// </summary>
        private static string TimeText(uint ms)
        {
            if (ms == 0)
            {
                return "T#0ms";
            }
            StringBuilder text = new StringBuilder("T#");
            for (int i = 0; i < TimeUnits.Length; i++)
            {
                if (ms >= TimeUnitMs[i])
                {
                    text.Append(ms / TimeUnitMs[i]).Append(TimeUnits[i]);
                    ms %= TimeUnitMs[i];
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Writes the value of an IEC literal: integers with an optional sign, base prefix 2#, 8#
        /// or 16# and single underscores between digits; reals in decimal or exponent form; TIME
        /// as [T#|TIME#] followed by values with the units d, h, m, s, ms in this order, the last
        /// one may have a fraction (e.g. T#1h30m, T#1.5s).
        /// </summary>
        private static void Parse(void* result, IecType type, string text)
        {
            if (type == IecType.TIME)
            {
                uint ms;
                if (ParseTime(text, out ms))
                {
                    *(uint*)result = ms;
                }
                return;
            }
            if (type == IecType.REAL || type == IecType.LREAL)
            {
                double real;
                if (ValidUnderscores(text) && double.TryParse(text.Replace("_", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out real))
                {
                    if (type == IecType.REAL)
                    {
                        *(float*)result = (float)real;
                    }
                    else
                    {
                        *(double*)result = real;
                    }
                }
                return;
            }

            bool negative = text.StartsWith("-");
            string digits = negative || text.StartsWith("+") ? text.Substring(1) : text;
            int numberBase = 10;
            int hash = digits.IndexOf('#');
            if (hash >= 0)
            {
                string prefix = digits.Substring(0, hash);
                numberBase = prefix == "2" ? 2 : prefix == "8" ? 8 : prefix == "16" ? 16 : 0;
                digits = digits.Substring(hash + 1);
            }
            ulong value;
            if (numberBase == 0 || !ValidUnderscores(digits) || !ParseDigits(digits.Replace("_", ""), numberBase, out value))
            {
                return;
            }

            int bits = Sizes[(int)type] * 8;
            ulong max = type <= IecType.LINT ? (1UL << (bits - 1)) - (negative ? 0UL : 1UL) : bits == 64 ? ulong.MaxValue : (1UL << bits) - 1;
            if (value > max || (negative && type > IecType.LINT && value != 0))
            {
                return;
            }
            value = negative ? (ulong)-(long)value : value;
            switch (bits)
            {
                case 8: *(byte*)result = (byte)value; break;
                case 16: *(ushort*)result = (ushort)value; break;
                case 32: *(uint*)result = (uint)value; break;
                default: *(ulong*)result = value; break;
            }
        }

        /// <summary>
        /// True when every underscore stands between two characters that are not underscores.
        /// </summary>
        private static bool ValidUnderscores(string text)
        {
            return text.Length > 0 && text[0] != '_' && text[text.Length - 1] != '_' && !text.Contains("__");
        }

        private static bool ParseDigits(string digits, int numberBase, out ulong value)
        {
            value = 0;
            foreach (char c in digits)
            {
                int digit = "0123456789abcdef".IndexOf(char.ToLowerInvariant(c));
                if (digit < 0 || digit >= numberBase || value > (ulong.MaxValue - (ulong)digit) / (ulong)numberBase)
                {
                    return false;
                }
                value = value * (ulong)numberBase + (ulong)digit;
            }
            return digits.Length > 0;
        }

        private static bool ParseTime(string text, out uint ms)
        {
            ms = 0;
            string upper = text.ToUpperInvariant();
            text = upper.StartsWith("T#") ? text.Substring(2) : upper.StartsWith("TIME#") ? text.Substring(5) : text;
            if (!ValidUnderscores(text))
            {
                return false;
            }
            text = text.Replace("_", "").ToLowerInvariant();
            decimal total = 0;
            int lastUnit = -1;
            int pos = 0;
            bool fraction = false;
            while (pos < text.Length)
            {
                int start = pos;
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
                {
                    pos++;
                }
                decimal number;
                if (fraction || !decimal.TryParse(text.Substring(start, pos - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
                {
                    return false;
                }
                start = pos;
                while (pos < text.Length && char.IsLetter(text[pos]))
                {
                    pos++;
                }
                int unit = Array.IndexOf(TimeUnits, text.Substring(start, pos - start));
                if (unit <= lastUnit)
                {
                    return false;
                }
                fraction = number != decimal.Truncate(number);
                total += number * TimeUnitMs[unit];
                lastUnit = unit;
            }
            if (lastUnit < 0 || total > uint.MaxValue)
            {
                return false;
            }
            ms = (uint)total;
            return true;
        }
    }
}
