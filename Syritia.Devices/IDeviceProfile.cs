namespace Syritia.Devices
{
    /// <summary>
    /// The profile of a device instance (named by the tool-mediator contracts; no member is used).
    /// </summary>
    public interface IDeviceProfile
    {
    }

    public interface IDeviceInstanceProfileProvider
    {
    }
}
