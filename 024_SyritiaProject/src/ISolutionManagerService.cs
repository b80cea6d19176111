using System.Collections.Generic;
using System.IO;

namespace Syritia.Project
{
    public interface ISolutionManagerService
    {
        IEnumerable<ISolution> OpenSolutions { get; }

        ISolution ActiveSolution { get; set; }

        ISolution OpenSolution(ISolutionStorage storage);
    }

    public interface ISolutionStorageService
    {
        /// <param name="storageType">"FileBased": a .plcproj file and the folder of the same name beside it.</param>
        ISolutionStorage OpenStorage(string storageType, string path, FileMode mode, FileAccess access, FileShare share);
    }
}
