using System;

namespace Syritia.Utilities
{
    public enum AccessMode
    {
        ReadOnly
    }

    /// <summary>
    /// The modes of opening a structured storage, by their Win32 values.
    /// </summary>
    [Flags]
    public enum STGM
    {
        READ = 0x0,
        SHARE_EXCLUSIVE = 0x10
    }

    /// <summary>
    /// The host's access to files and to compound files (OLE structured storage).
    /// </summary>
    public interface IUtilityStorageAccess
    {
        /// <summary>
        /// Whether the file is a compound file.
        /// </summary>
        bool IsStorageFile(string fileName);

        /// <summary>
        /// The root storage of a compound file, released by its caller.
        /// </summary>
        IStorage OpenStorage(string fileName, IStorage priority, STGM mode);

        bool CanAccess(string fileName, AccessMode mode);

        /// <summary>
        /// Opens a file with the share mode of FileShare's values; the handle is valid if above 0.
        /// </summary>
        int Open(string fileName, int shareMode, AccessMode mode);

        long GetLength(int handle);

        /// <summary>
        /// Reads the file's text, at most max - 1 bytes; returns the number read.
        /// </summary>
        int Read(int handle, out string text, uint max);

        void Close(int handle);
    }
}
