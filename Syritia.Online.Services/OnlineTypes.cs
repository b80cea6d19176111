namespace Syritia.Online.Services
{
    /// <summary>
    /// Types named by the online helper contract; no member is used.
    /// </summary>
    public interface IProgress
    {
    }

    public enum DeviceState
    {
    }

    public enum CommunicationSettingsDialogResult
    {
    }
}
