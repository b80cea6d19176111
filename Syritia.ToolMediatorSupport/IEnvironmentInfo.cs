/*
 * Dumpable host description: machine name, processor count, and text for operating system, user
 * and runtime.
 */
namespace Syritia.ToolMediatorSupport
{
    public interface IEnvironmentInfo : IDumpable
    {
        string MachineName { get; }

        int ProcessorCount { get; }

        string OperatingSystemInfo { get; }

        string UserInfo { get; }

        string CommonLanguageRuntimeInfo { get; }
    }
}
