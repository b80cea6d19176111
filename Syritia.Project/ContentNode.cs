using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Syritia.Project
{
    /// <summary>
    /// A node of a solution's content tree: the solution, a project, a folder, a POU, a worksheet.
    /// </summary>
    public class ContentNode : IProjectContentProviderContentNode
    {
        public const string UriScheme = "SyritiaProject";

        private readonly List<ContentNode> nodes = new List<ContentNode>();

        private ISolution solution;

        public ContentNode(string name, string nodeType)
        {
            this.Name = name;
            this.NodeType = nodeType;
            this.UserData = new Dictionary<string, object>();
            this.Metadata = new Dictionary<string, string>();
        }

        /// <summary>
        /// Raised when the node's stored content changes: when a stream of OpenWrite is closed.
        /// </summary>
        public event EventHandler StreamChanged;

        public string Name { get; set; }

        /// <summary>
        /// The name without its extension, e.g. "Main" for "Main.pou".
        /// </summary>
        public string DisplayName
        {
            get { return Path.GetFileNameWithoutExtension(this.Name); }
        }

        /// <summary>
        /// "Solution", "Project", "Folder", "ProgramOrganizationUnit", "CodeWorksheet",
        /// "VariableWorksheet", ...
        /// </summary>
        public string NodeType { get; set; }

        public ContentNode Parent { get; private set; }

        public IList<ContentNode> Nodes
        {
            get { return this.nodes.AsReadOnly(); }
        }

        /// <summary>
        /// The position among the parent's nodes.
        /// </summary>
        public int Index
        {
            get { return this.Parent == null ? 0 : this.Parent.nodes.IndexOf(this); }
        }

        public IDictionary<string, object> UserData { get; private set; }

        /// <summary>
        /// The node's properties for the build, e.g. "Kind" of a POU or "DefaultTargets" of a
        /// project.
        /// </summary>
        public IDictionary<string, string> Metadata { get; private set; }

        /// <summary>
        /// The time the node's content was last stored.
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// The solution the node belongs to.
        /// </summary>
        public ISolution Solution
        {
            get { return this.Parent == null ? this.solution : this.Parent.Solution; }
            internal set { this.solution = value; }
        }

        public string GetMetadataValue(string key)
        {
            string value;
            this.Metadata.TryGetValue(key, out value);
            return value;
        }

        public object GetUserDataValue(string key)
        {
            object value;
            this.UserData.TryGetValue(key, out value);
            return value;
        }

        public void Add(ContentNode node)
        {
            node.Parent = this;
            this.nodes.Add(node);
        }

        /// <summary>
        /// Inserts a node with its subtree below this one: before the node at index, or last.
        /// </summary>
        public void Insert(ContentNode node, int index = -1)
        {
            node.Parent = this;
            this.nodes.Insert(index < 0 ? this.nodes.Count : index, node);
        }

        /// <summary>
        /// A copy of the node and its subtree, below no node.
        /// </summary>
        public ContentNode Clone()
        {
            var clone = new ContentNode(this.Name, this.NodeType) { Timestamp = this.Timestamp };
            foreach (var value in this.UserData)
            {
                clone.UserData.Add(value);
            }

            foreach (var value in this.Metadata)
            {
                clone.Metadata.Add(value);
            }

            foreach (var node in this.nodes)
            {
                clone.Add(node.Clone());
            }

            return clone;
        }

        /// <summary>
        /// A name is allowed if it is a file name that no sibling has (ignoring case).
        /// </summary>
        public bool CanRename(string name)
        {
            return !string.IsNullOrEmpty(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && (this.Parent == null || !this.Parent.nodes.Any(n => n != this && string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Renames the node and its stored content; the solution is saved, so that it names the
        /// content where it now is.
        /// </summary>
        public void Rename(string name)
        {
            this.Solution.SolutionStorage.Move(this, name);
            this.Name = name;
            this.Solution.Save();
        }

        /// <summary>
        /// Every node but the solution and the project can be deleted.
        /// </summary>
        public bool CanDelete()
        {
            return this.Parent != null && this.NodeType != "Project";
        }

        /// <summary>
        /// Removes the node with its subtree and stored content; the solution is saved.
        /// </summary>
        public void Delete()
        {
            var solution = this.Solution;
            solution.SolutionStorage.Delete(this);
            this.Parent.nodes.Remove(this);
            this.Parent = null;
            solution.Save();
        }

        /// <exception cref="FileNotFoundException">The node has no stream.</exception>
        public Stream OpenRead()
        {
            return this.Solution.SolutionStorage.OpenRead(this);
        }

        /// <summary>
        /// Replaces the stored content; StreamChanged is raised when the stream is closed.
        /// </summary>
        public Stream OpenWrite()
        {
            return this.Solution.SolutionStorage.OpenWrite(this);
        }

        /// <summary>
        /// SyritiaProject:///&lt;solution&gt;/&lt;project&gt;/&lt;path&gt;, from the names of
        /// the node and its ancestors.
        /// </summary>
        public Uri CreateUri()
        {
            var names = new List<string>();
            for (var node = this; node != null; node = node.Parent)
            {
                names.Insert(0, Uri.EscapeDataString(node.Name));
            }

            return new Uri(UriScheme + ":///" + string.Join("/", names));
        }

        /// <summary>
        /// The node below this one whose URI path continues this node's, or null. Backslashes count
        /// as slashes; names compare case-insensitively.
        /// </summary>
        public ContentNode Find(IEnumerable<string> names)
        {
            var node = this;
            foreach (var name in names)
            {
                node = node.nodes.FirstOrDefault(n => string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase));
                if (node == null)
                {
                    break;
                }
            }

            return node;
        }

        public override string ToString()
        {
            return this.Name;
        }

        internal void OnStreamChanged()
        {
            this.StreamChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The renamable view of a content node.
    /// </summary>
    public interface IProjectContentProviderContentNode
    {
        string Name { get; set; }

        ISolution Solution { get; }
    }
}
