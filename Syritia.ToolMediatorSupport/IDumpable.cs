/*
 * Shared by the info interfaces: writes to a TextWriter, with details optional.
 */
namespace Syritia.ToolMediatorSupport
{
    using System.IO;

    public interface IDumpable
    {
        void DumpTo(TextWriter writer, bool isDumpDetails);
    }
}
