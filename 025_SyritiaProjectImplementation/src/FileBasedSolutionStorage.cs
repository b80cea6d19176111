using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Syritia.Project.Implementation
{
    /// <summary>
    /// A project file X.plcproj and the folder X beside it. The file describes the content tree:
    /// &lt;Project Name="..."&gt; holds &lt;Node Name="..." Type="..."&gt; elements, nested as
    /// the tree; every other attribute of a node is its user data (e.g. Kind="FunctionBlock",
    /// Type=".fbd" in &lt;UserData&gt;) and its build metadata the attributes of
    /// &lt;Metadata&gt; (also of the project). A node's stream is the file at its path under X.
    /// </summary>
    public class FileBasedSolutionStorage : ISolutionStorage
    {
        public const string StorageType = "FileBased";

        public FileBasedSolutionStorage(string path, FileMode mode, FileAccess access, FileShare share)
        {
            this.Path = System.IO.Path.GetFullPath(path);
            this.Mode = mode;
            this.Access = access;
            this.Share = share;
        }

        public string Path { get; private set; }

        public string StoragePath
        {
            get { return this.Path; }
        }

        public FileMode Mode { get; private set; }

        public FileAccess Access { get; private set; }

        public FileShare Share { get; private set; }

        /// <summary>
        /// The folder that holds the nodes' files.
        /// </summary>
        public string ContentFolder
        {
            get { return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.Path), System.IO.Path.GetFileNameWithoutExtension(this.Path)); }
        }

        /// <summary>
        /// Reads the solution node: named after the file, with the project node as its first node.
        /// </summary>
        public ContentNode ReadContent()
        {
            XElement project;
            using (var stream = new FileStream(this.Path, this.Mode, FileAccess.Read, this.Share))
            {
                project = XDocument.Load(stream).Root;
            }

            var solutionName = System.IO.Path.GetFileNameWithoutExtension(this.Path);
            var solution = new ContentNode(solutionName, "Solution", null);
            var projectNode = new ContentNode((string)project.Attribute("Name") ?? solutionName, "Project", null);
            solution.Add(projectNode);
            ReadAttributes(project.Element("Metadata"), projectNode.Metadata);
            this.ReadNodes(project, projectNode);
            return solution;
        }

        /// <summary>
        /// Writes the content tree of ReadContent back into the project file.
        /// </summary>
        public void WriteContent(ContentNode solution)
        {
            var project = solution.Nodes[0];
            var root = new XElement("Project", new XAttribute("Name", project.Name), WriteAttributes("Metadata", project.Metadata));
            WriteNodes(root, project);
            new XDocument(root).Save(this.Path);
        }

        public bool ExistsStream(string streamName)
        {
            return File.Exists(this.StreamPath(streamName));
        }

        public DateTime GetStreamDate(string streamName)
        {
            return File.GetLastWriteTime(this.StreamPath(streamName));
        }

        private static void ReadAttributes(XElement element, System.Collections.Generic.IDictionary<string, string> values)
        {
            if (element != null)
            {
                foreach (var attribute in element.Attributes())
                {
                    values[attribute.Name.LocalName] = attribute.Value;
                }
            }
        }

        private static XElement WriteAttributes<T>(string name, System.Collections.Generic.IDictionary<string, T> values)
        {
            return values.Count == 0 ? null : new XElement(name, values.Select(v => new XAttribute(v.Key, v.Value)));
        }

        private static void WriteNodes(XElement element, ContentNode parent)
        {
            foreach (var node in parent.Nodes)
            {
                var child = new XElement("Node", new XAttribute("Name", node.Name), new XAttribute("Type", node.NodeType), WriteAttributes("UserData", node.UserData), WriteAttributes("Metadata", node.Metadata));
                WriteNodes(child, node);
                element.Add(child);
            }
        }

        /// <summary>
        /// The file of a stream name "/project/folder/.../name".
        /// </summary>
        private string StreamPath(string streamName)
        {
            return System.IO.Path.Combine(new[] { this.ContentFolder }.Concat(streamName.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Skip(1)).ToArray());
        }

        private void ReadNodes(XElement element, ContentNode parent)
        {
            foreach (var child in element.Elements("Node"))
            {
                var node = new ContentNode((string)child.Attribute("Name"), (string)child.Attribute("Type"), this.OpenRead);
                var userData = child.Element("UserData");
                if (userData != null)
                {
                    foreach (var attribute in userData.Attributes())
                    {
                        node.UserData[attribute.Name.LocalName] = attribute.Value;
                    }
                }

                ReadAttributes(child.Element("Metadata"), node.Metadata);
                parent.Add(node);
                node.Timestamp = File.GetLastWriteTime(this.FilePath(node));
                this.ReadNodes(child, node);
            }
        }

        private Stream OpenRead(ContentNode node)
        {
            return File.OpenRead(this.FilePath(node));
        }

        private string FilePath(ContentNode node)
        {
            var names = new System.Collections.Generic.List<string>();
            for (var n = node; n.NodeType != "Project"; n = n.Parent)
            {
                names.Insert(0, n.Name);
            }

            return System.IO.Path.Combine(new[] { this.ContentFolder }.Concat(names).ToArray());
        }
    }
}
