namespace Syritia.Components
{
    /// <summary>
    /// A message log of the host.
    /// </summary>
    public interface IMessageLog2
    {
    }
}
