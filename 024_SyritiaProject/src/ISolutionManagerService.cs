using System.Collections.Generic;
using System.IO;

namespace Syritia.Project
{
    public interface ISolutionManagerService
    {
        IEnumerable<ISolution> OpenSolutions { get; }

        ISolution ActiveSolution { get; set; }

        /// <summary>
        /// Properties of the program for every solution's build, e.g. "LibrariesPath".
        /// </summary>
        IDictionary<string, string> GlobalProperties { get; }

        ISolution OpenSolution(ISolutionStorage storage);
    }

    public interface ISolutionStorageService
    {
        /// <param name="storageType">"FileBased": a .plcproj file and the folder of the same name beside it.</param>
        ISolutionStorage OpenStorage(string storageType, string path, FileMode mode, FileAccess access, FileShare share);
    }
}
