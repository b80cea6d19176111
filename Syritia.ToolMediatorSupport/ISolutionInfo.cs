/*
 * Dumpable active-solution storage path and type, plus its resource information.
 */
namespace Syritia.ToolMediatorSupport
{
    public interface ISolutionInfo : IDumpable
    {
        string StoragePath { get; }

        string StorageType { get; }

        IResourceInfo ResourceInfo { get; }
    }
}
