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

        private readonly Func<ContentNode, Stream> openRead;

        private ISolution solution;

        /// <param name="openRead">Opens the node's stream; null for a node without one.</param>
        public ContentNode(string name, string nodeType, Func<ContentNode, Stream> openRead)
        {
            this.Name = name;
            this.NodeType = nodeType;
            this.openRead = openRead;
            this.UserData = new Dictionary<string, object>();
            this.Metadata = new Dictionary<string, string>();
        }

        /// <summary>
        /// Raised when the node's stored content changes.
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

        /// <exception cref="FileNotFoundException">The node has no stream.</exception>
        public Stream OpenRead()
        {
            if (this.openRead == null)
            {
                throw new FileNotFoundException("The node '" + this.Name + "' has no content.");
            }

            return this.openRead(this);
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
