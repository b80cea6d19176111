/*
 * Creates an IApplicationInfo snapshot, or dumps application state to a named file.
 */
namespace Syritia.ToolMediatorSupport
{
    public interface IApplicationInfoService
    {
        IApplicationInfo CreateApplicationInfo();
        void DumpApplicationStateToFile(string fileName);
    }
}
