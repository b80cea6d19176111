/*
 * Keeps one running CRC-32 per instance in a complemented register: call NewCrc32, then any
 * Calculate methods in data order, then read ActualCrc32. Icons come from manifest resources.
 */
using System;
using System.Drawing;
using System.Text;

namespace Syritia.Utilities
{
    /// <summary>
    /// The CRC-32 of IEEE 802.3 (polynomial 0xEDB88320, reflected), as zlib computes it; the
    /// product's icons are embedded as "Syritia.Utilities.UIAdaption.&lt;id&gt;.ico".
    /// </summary>
    public class Utility : IUtility
    {
        /// <summary>
        /// Built once for the type; entry n is byte n after eight shift steps.
        /// </summary>
        private static readonly uint[] Table = CreateTable();

        /// <summary>
        /// The standard start state, so a new instance behaves as if NewCrc32(0) had been called.
        /// </summary>
        private uint register = 0xFFFFFFFF;

        public uint ActualCrc32
        {
            // Undoes the register's complement; a fresh instance gives 0, the CRC of no bytes.
            get { return ~this.register; }
        }

        public void NewCrc32(uint seed)
        {
            // Passing an earlier ActualCrc32 continues that CRC, because the two complements
            // cancel.
            this.register = ~seed;
        }

        public void CalculateCrc32FromBytes(byte[] bytes)
        {
            foreach (var b in bytes)
            {
                // The low byte of register XOR input selects the entry; the shift brings the next
                // byte down.
                this.register = Table[(this.register ^ b) & 0xFF] ^ (this.register >> 8);
            }
        }

        public void CalculateCrc32FromUInt(uint value)
        {
            // BitConverter follows machine byte order, which is lowest byte first only on
            // little-endian machines.
            this.CalculateCrc32FromBytes(BitConverter.GetBytes(value));
        }

        public void CalculateCrc32FromUShort(ushort value)
        {
            this.CalculateCrc32FromBytes(BitConverter.GetBytes(value));
        }

        public void CalculateCrc32FromAsciiString(string text, uint length)
        {
            // Substring throws when length exceeds the text, and ASCII encoding turns characters
            // above 127 into '?'.
            this.CalculateCrc32FromBytes(Encoding.ASCII.GetBytes(text.Substring(0, (int)length)));
        }

        public void CalculateCrc32FromUnicodeString(string text)
        {
            this.CalculateCrc32FromBytes(Encoding.Unicode.GetBytes(text));
        }

        public Icon GetIconUIAdaption(int resourceId, int width, int height)
        {
            using (var stream = typeof(Utility).Assembly.GetManifestResourceStream("Syritia.Utilities.UIAdaption." + resourceId + ".ico"))
            {
                // A null stream means no resource exists for the id.
                return stream == null ? null : width == 0 || height == 0 ? new Icon(stream) : new Icon(stream, width, height);
            }
        }

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                var c = n;
                for (var k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }

                table[n] = c;
            }

            return table;
        }
    }
}
