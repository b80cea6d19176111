namespace Syritia.Components
{
    /// <summary>
    /// A running progress marquee with a message, for work of unknown length.
    /// </summary>
    public interface IMarqueeService
    {
        void Begin();

        void End();

        void SetMessage(string message);
    }
}
