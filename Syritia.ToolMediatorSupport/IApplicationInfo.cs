/*
 * Root of the dumpable snapshot returned by IApplicationInfoService.CreateApplicationInfo:
 * creation time and duration, plus about, execution, environment and usage-context sections.
 */
namespace Syritia.ToolMediatorSupport
{
    using System;

    public interface IApplicationInfo : IDumpable
    {
        DateTime CreationTime { get; }

        TimeSpan CreationDuration { get; }

        IAboutInfo AboutInfo { get; }

        IExecutionInfo ExecutionInfo { get; }

        IEnvironmentInfo EnvironmentInfo { get; }

        IUsageContextInfo UsageContextInfo { get; }
    }
}
