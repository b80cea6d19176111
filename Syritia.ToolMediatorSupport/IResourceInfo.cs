/*
 * Dumpable resource name and device profile data, reached from ISolutionInfo.
 */
namespace Syritia.ToolMediatorSupport
{
    public interface IResourceInfo : IDumpable
    {
        string Name { get; }

        IDeviceProfileInfo DeviceProfileInfo { get; }
    }
}
