/*
 * Dumpable sequence of strings describing loaded assemblies, reached through IExecutionInfo.
 */
namespace Syritia.ToolMediatorSupport
{
    using System.Collections.Generic;

    public interface ILoadedAssembliesInfo : IDumpable
    {
        IEnumerable<string> LoadedAssemblyInfoStrings { get; }
    }
}
