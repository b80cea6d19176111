/*
 * Binds a content tree to the storage it was read from and to the manager that lists it. The
 * constructor reads the tree at once and Save writes the whole tree back. Close takes the solution
 * off the manager's list before it releases the storage, and it does not save.
 */
using System;
using System.Linq;

namespace Syritia.Project.Implementation
{
    public class Solution : ISolution
    {
        private readonly SolutionManager manager;

        public Solution(SolutionManager manager, FileBasedSolutionStorage storage)
        {
            this.manager = manager;
            this.Storage = storage;
            this.Content = storage.ReadContent();
            // Only the root holds the solution; every other node finds it through its parents.
            this.Content.Solution = this;
        }

        public FileBasedSolutionStorage Storage { get; private set; }

        public ISolutionStorage SolutionStorage
        {
            get { return this.Storage; }
        }

        public ContentNode Content { get; private set; }

        /// <summary>
        /// Resolves SyritiaProject:///&lt;solution&gt;/&lt;project&gt;/&lt;path&gt;; a
        /// backslash separates names as a slash does.
        /// </summary>
        public ContentNode GetContentNode(Uri uri)
        {
            if (uri == null || !uri.IsAbsoluteUri || !string.Equals(uri.Scheme, ContentNode.UriScheme, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            var names = Uri.UnescapeDataString(uri.AbsolutePath).Replace('\\', '/')
                .Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (names.Length == 0 || !string.Equals(names[0], this.Content.Name, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return this.Content.Find(names.Skip(1));
        }

        public void Save()
        {
            this.Storage.WriteContent(this.Content);
        }

        public bool Close()
        {
            this.manager.Remove(this);
            this.Storage.Close();
            return true;
        }
    }
}
