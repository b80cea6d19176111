using System;
using System.Collections.Generic;
using System.IO;
using Syritia.Components;

namespace Syritia.Project.Implementation
{
    /// <summary>
    /// The open solutions and the "FileBased" storage they are read from.
    /// </summary>
    public class SolutionManager : SyritiaComponent, ISolutionManagerService, ISolutionStorageService
    {
        private readonly List<ISolution> openSolutions = new List<ISolution>();

        public IEnumerable<ISolution> OpenSolutions
        {
            get { return this.openSolutions.ToArray(); }
        }

        public ISolution ActiveSolution { get; set; }

        public IDictionary<string, string> GlobalProperties { get; } = new Dictionary<string, string>();

        public ISolutionStorage OpenStorage(string storageType, string path, FileMode mode, FileAccess access, FileShare share)
        {
            if (storageType != FileBasedSolutionStorage.StorageType)
            {
                throw new NotSupportedException("Unknown storage type '" + storageType + "'.");
            }

            return new FileBasedSolutionStorage(path, mode, access, share);
        }

        public ISolution OpenSolution(ISolutionStorage storage)
        {
            var solution = new Solution(this, (FileBasedSolutionStorage)storage);
            this.openSolutions.Add(solution);
            return solution;
        }

        internal void Remove(ISolution solution)
        {
            this.openSolutions.Remove(solution);
            if (this.ActiveSolution == solution)
            {
                this.ActiveSolution = null;
            }
        }
    }
}
