/*
 * Opens file-based storages, builds solutions on them and keeps the list of open solutions, from
 * which Solution.Close removes them. A solution is opened in two steps: OpenStorage opens the
 * project file, then OpenSolution reads its tree and lists the solution; neither step makes it
 * active. ExecuteCommand copies or renames content nodes, and each change saves the solution it
 * concerns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
            // A copy, so a caller may close solutions while walking it, even though Close removes
            // them from the list.
            get { return this.openSolutions.ToArray(); }
        }

        public ISolution ActiveSolution { get; set; }

        public IDictionary<string, string> GlobalProperties { get; } = new Dictionary<string, string>();

        public ISolutionStorage OpenStorage(string storageType, string path, FileMode mode, FileAccess access, FileShare share)
        {
            // The type name compares exactly, case included.
            if (storageType != FileBasedSolutionStorage.StorageType)
            {
                throw new NotSupportedException("Unknown storage type '" + storageType + "'.");
            }

            return new FileBasedSolutionStorage(path, mode, access, share);
        }

        public ISolutionStorage OpenStorage(string storageType, string path, FileMode mode, FileAccess access, FileShare share, IDictionary<string, string> options)
        {
            return this.OpenStorage(storageType, path, mode, access, share);
        }

        public ISolutionStorage OpenStorage(string storageType, string path, FileMode mode, IDictionary<string, string> options)
        {
            // When no access is given, the file opens read-write and others may only read it; the
            // options are not used.
            return this.OpenStorage(storageType, path, mode, FileAccess.ReadWrite, FileShare.Read);
        }

        public ISolutionStorage OpenStorage(string storageType, string path, IDictionary<string, string> options)
        {
            // The file must already exist.
            return this.OpenStorage(storageType, path, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
        }

        public void CopyStorage(ISolutionStorage source, ISolutionStorage target)
        {
            ((FileBasedSolutionStorage)source).CopyTo((FileBasedSolutionStorage)target);
        }

        public ISolution OpenSolution(ISolutionStorage storage)
        {
            var solution = new Solution(this, (FileBasedSolutionStorage)storage);
            this.openSolutions.Add(solution);
            return solution;
        }

        /// <exception cref="ArgumentException">The command is unknown.</exception>
        public bool ExecuteCommand(string command, params object[] arguments)
        {
            switch (command)
            {
                case "Copy":
                    Copy((ContentNode)arguments[0], (ContentNode)arguments[1]);
                    return true;
                case "Rename":
                    var nodes = (ContentNode[])arguments[0];
                    var name = (string)arguments[1];
                    // A node whose name would clash with a sibling or is no valid file name keeps
                    // its name; three nodes with one refused give two renames and false.
                    var renamed = nodes.Where(n => n.CanRename(name)).ToList();
                    renamed.ForEach(n => n.Rename(name));
                    return renamed.Count == nodes.Length;
                default:
                    throw new ArgumentException("Unknown command '" + command + "'.", "command");
            }
        }

        internal void Remove(ISolution solution)
        {
            this.openSolutions.Remove(solution);
            // Closing the active solution leaves no solution active.
            if (this.ActiveSolution == solution)
            {
                this.ActiveSolution = null;
            }
        }

        /// <summary>
        /// The copy gets the source's name, numbered ("Main_1.pou") if the place has it already;
        /// the target's solution is saved.
        /// </summary>
        private static void Copy(ContentNode source, ContentNode target)
        {
            var copy = source.Clone();
            // A target of the source's type gets the copy beside it, just before it; any other
            // target gets the copy as its last node.
            var parent = target.NodeType == source.NodeType ? target.Parent : target;
            // Each try starts again from the source's name, so Main.pou beside Main.pou and
            // Main_1.pou becomes Main_2.pou.
            for (var number = 1; parent.Nodes.Any(n => string.Equals(n.Name, copy.Name, StringComparison.OrdinalIgnoreCase)); number++)
            {
                copy.Name = Path.GetFileNameWithoutExtension(source.Name) + "_" + number + Path.GetExtension(source.Name);
            }

            // The copy is put in the tree before its files are copied, since FilePath finds the
            // place by walking up to the project.
            parent.Insert(copy, parent == target ? -1 : target.Index);
            FileBasedSolutionStorage.CopyFiles(((Solution)source.Solution).Storage.FilePath(source), ((Solution)target.Solution).Storage.FilePath(copy));
            // Only the target's solution is saved; the source may belong to another solution.
            target.Solution.Save();
        }
    }
}
