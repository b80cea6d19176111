using System.Drawing;

namespace Syritia.Utilities
{
    /// <summary>
    /// The host's utility service: a running CRC-32 and the product's own icons.
    /// </summary>
    public interface IUtility
    {
        /// <summary>
        /// The CRC so far.
        /// </summary>
        uint ActualCrc32 { get; }

        /// <summary>
        /// Starts a CRC that continues from a CRC value; 0 starts a new one.
        /// </summary>
        void NewCrc32(uint seed);

        void CalculateCrc32FromBytes(byte[] bytes);

        /// <summary>
        /// Adds the value's 4 bytes, lowest first.
        /// </summary>
        void CalculateCrc32FromUInt(uint value);

        /// <summary>
        /// Adds the value's 2 bytes, lowest first.
        /// </summary>
        void CalculateCrc32FromUShort(ushort value);

        /// <summary>
        /// Adds the first length characters as ASCII bytes.
        /// </summary>
        void CalculateCrc32FromAsciiString(string text, uint length);

        /// <summary>
        /// Adds the characters as UTF-16 bytes, lowest first.
        /// </summary>
        void CalculateCrc32FromUnicodeString(string text);

        /// <summary>
        /// The product's icon for a native resource id, closest to a size (0: its first image),
        /// or null when the product has none.
        /// </summary>
        Icon GetIconUIAdaption(int resourceId, int width, int height);
    }
}
