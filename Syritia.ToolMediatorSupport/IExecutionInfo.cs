/*
 * Dumpable process figures. The start time and every memory count are nullable, so any of them may
 * be unset. Loaded-assembly information is included.
 */
namespace Syritia.ToolMediatorSupport
{
    using System;

    public interface IExecutionInfo : IDumpable
    {
        DateTime? StartTime { get; }

        long? VirtualMemoryBytes { get; }

        long? VirtualMemoryPeakBytes { get; }

        long? PhysicalMemoryBytes { get; }

        long? PhysicalMemoryPeakBytes { get; }

        ILoadedAssembliesInfo LoadedAssembliesInfo { get; }
    }
}
