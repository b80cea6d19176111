namespace Syritia.ToolMediatorSupport
{
    using System.IO;

    /// <summary>
    /// Product and log file information that can be written out in a diagnostic dump.
    /// </summary>
    public interface IAboutInfo : IDumpable
    {
        string Name { get; }

        string VersionInfo { get; }

        string CopyrightInfo { get; }

        FileInfo LogFileInfo { get; }
    }
}
