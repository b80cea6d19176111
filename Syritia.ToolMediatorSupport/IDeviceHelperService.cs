/*
 * Extends IDeviceInstanceProfileProvider with a settable default device type, resource and task
 * settings dialogs, solution-wide profile handling and per-resource profile lookup.
 */
namespace Syritia.ToolMediatorSupport
{
    using Syritia.Devices;
    using Syritia.Project;

    public interface IDeviceHelperService : IDeviceInstanceProfileProvider
    {
        string DefaultDeviceType { get; set; }

        void ShowResourceSettingsDialog(ContentNode resourceNode);

        void ShowTaskSettingsDialog(ContentNode taskNode);

        void EnableDeviceProfileHandling(ISolution solution);

        IDeviceProfile GetDeviceInstanceProfile(ContentNode resourceNode);
    }
}
