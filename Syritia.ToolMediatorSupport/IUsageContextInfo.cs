/*
 * Dumpable usage state: active solution information and information for each endpoint device.
 */
namespace Syritia.ToolMediatorSupport
{
    using System.Collections.Generic;

    public interface IUsageContextInfo : IDumpable
    {
        ISolutionInfo ActiveSolutionInfo { get; }

        IEnumerable<IDeviceInfo> EndpointDevicesInfo { get; }
    }
}
