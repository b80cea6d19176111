namespace Syritia.Prm
{
    /// <summary>
    /// The engineering program's PRM record of a worksheet: the CRC of its stored source and the
    /// CRC of its last compiled graphical data.
    /// </summary>
    public struct IPrmNode
    {
        public uint Crc;

        public uint CompileCrc;
    }

    /// <summary>
    /// The engineering program's PRM store; it keeps a record per worksheet of a POU.
    /// </summary>
    public unsafe interface IPrmStore
    {
        /// <summary>
        /// The record of a worksheet, created if it is new.
        /// </summary>
        IPrmNode* GetNode(string pouName, string worksheetName);
    }
}
