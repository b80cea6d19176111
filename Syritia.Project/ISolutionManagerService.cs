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

        /// <summary>
        /// Runs a command on content nodes: "Copy" (source node, target node) copies the source
        /// with its content below the target, or before it when the target is of the source's
        /// type; "Rename" (nodes, new name). Returns whether every node took the command.
        /// </summary>
        bool ExecuteCommand(string command, params object[] arguments);
    }

    public interface ISolutionStorageService
    {
        /// <param name="storageType">"FileBased": a .plcproj file and the folder of the same name beside it.</param>
        ISolutionStorage OpenStorage(string storageType, string path, FileMode mode, FileAccess access, FileShare share);

        /// <param name="options">Options of the storage type; "FileBased" has none.</param>
        ISolutionStorage OpenStorage(string storageType, string path, FileMode mode, FileAccess access, FileShare share, IDictionary<string, string> options);

        /// <summary>
        /// Opens for reading and writing, others may read.
        /// </summary>
        ISolutionStorage OpenStorage(string storageType, string path, FileMode mode, IDictionary<string, string> options);

        /// <summary>
        /// Opens an existing storage for reading and writing, others may read.
        /// </summary>
        ISolutionStorage OpenStorage(string storageType, string path, IDictionary<string, string> options);

        /// <summary>
        /// Replaces the target's solution and content with a copy of the source's.
        /// </summary>
        void CopyStorage(ISolutionStorage source, ISolutionStorage target);
    }
}
