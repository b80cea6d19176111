using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Syritia.Project.Implementation
{
    /// <summary>
    /// A project file X.plcproj and the folder X beside it. The file describes the content tree:
    /// &lt;Project Name="..."&gt; holds &lt;Node Name="..." Type="..."&gt; elements, nested as
    /// the tree; a node's user data are the attributes of its &lt;UserData&gt; (e.g. Kind="FunctionBlock",
    /// Type=".fbd") and its build metadata the attributes of
    /// &lt;Metadata&gt; (also of the project). A node's stream is the file at its path under X.
    /// </summary>
    public class FileBasedSolutionStorage : ISolutionStorage
    {
        public const string StorageType = "FileBased";

        /// <summary>
        /// The project file stays open, as mode, access and share say, until Close.
        /// </summary>
        private readonly FileStream file;

        public FileBasedSolutionStorage(string path, FileMode mode, FileAccess access, FileShare share)
        {
            this.StoragePath = Path.GetFullPath(path);
            this.Access = access;
            this.file = new FileStream(this.StoragePath, mode, access, share);
        }

        public string StoragePath { get; private set; }

        public FileAccess Access { get; private set; }

        public bool IsWritable
        {
            get { return (this.Access & FileAccess.Write) != 0; }
        }

        /// <summary>
        /// The folder that holds the nodes' files.
        /// </summary>
        public string ContentFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(this.StoragePath), Path.GetFileNameWithoutExtension(this.StoragePath)); }
        }

        /// <summary>
        /// Reads the solution node: named after the file, with the project node as its first node.
        /// </summary>
        public ContentNode ReadContent()
        {
            this.file.Position = 0;
            var project = XDocument.Load(this.file).Root;

            var solutionName = Path.GetFileNameWithoutExtension(this.StoragePath);
            var solution = new ContentNode(solutionName, "Solution");
            var projectNode = new ContentNode((string)project.Attribute("Name") ?? solutionName, "Project");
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
            this.file.SetLength(0);
            new XDocument(root).Save(this.file);
            this.file.Flush();
        }

        public bool ExistsStream(string streamName)
        {
            return File.Exists(this.StreamPath(streamName));
        }

        public DateTime GetStreamDate(string streamName)
        {
            return File.GetLastWriteTime(this.StreamPath(streamName));
        }

        public Stream OpenRead(ContentNode node)
        {
            if (node.NodeType == "Solution" || node.NodeType == "Project")
            {
                throw new FileNotFoundException("The node '" + node.Name + "' has no content.");
            }

            return File.OpenRead(this.FilePath(node));
        }

        public Stream OpenWrite(ContentNode node)
        {
            var path = this.FilePath(node);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return new NodeStream(path, node);
        }

        /// <summary>
        /// The project's content stays in the folder named after the project file.
        /// </summary>
        public void Move(ContentNode node, string name)
        {
            if (node.NodeType != "Project")
            {
                var path = this.FilePath(node);
                var target = Path.Combine(Path.GetDirectoryName(path), name);
                if (Directory.Exists(path))
                {
                    Directory.Move(path, target);
                }
                else if (File.Exists(path))
                {
                    File.Move(path, target);
                }
            }
        }

        public void Delete(ContentNode node)
        {
            var path = this.FilePath(node);
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
            else if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public void Close()
        {
            this.file.Dispose();
        }

        /// <summary>
        /// Replaces the target's project file and content folder with copies of this storage's.
        /// </summary>
        public void CopyTo(FileBasedSolutionStorage target)
        {
            this.file.Position = 0;
            target.file.SetLength(0);
            this.file.CopyTo(target.file);
            target.file.Flush();
            if (Directory.Exists(target.ContentFolder))
            {
                Directory.Delete(target.ContentFolder, true);
            }

            CopyFiles(this.ContentFolder, target.ContentFolder);
        }

        /// <summary>
        /// Copies a file, or a folder with everything in it.
        /// </summary>
        internal static void CopyFiles(string source, string target)
        {
            if (File.Exists(source))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(source, target, true);
            }
            else if (Directory.Exists(source))
            {
                Directory.CreateDirectory(target);
                foreach (var entry in Directory.GetFileSystemEntries(source))
                {
                    CopyFiles(entry, Path.Combine(target, Path.GetFileName(entry)));
                }
            }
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
            return Path.Combine(new[] { this.ContentFolder }.Concat(streamName.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Skip(1)).ToArray());
        }

        private void ReadNodes(XElement element, ContentNode parent)
        {
            foreach (var child in element.Elements("Node"))
            {
                var node = new ContentNode((string)child.Attribute("Name"), (string)child.Attribute("Type"));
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

        /// <summary>
        /// The file or folder of a node below the project.
        /// </summary>
        internal string FilePath(ContentNode node)
        {
            var names = new System.Collections.Generic.List<string>();
            for (var n = node; n.NodeType != "Project"; n = n.Parent)
            {
                names.Insert(0, n.Name);
            }

            return Path.Combine(new[] { this.ContentFolder }.Concat(names).ToArray());
        }

        /// <summary>
        /// A node's content being written: closing it stamps the node and raises its
        /// StreamChanged.
        /// </summary>
        private class NodeStream : FileStream
        {
            private readonly ContentNode node;

            private bool closed;

            public NodeStream(string path, ContentNode node)
                : base(path, FileMode.Create, FileAccess.Write)
            {
                this.node = node;
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                if (disposing && !this.closed)
                {
                    this.closed = true;
                    this.node.Timestamp = File.GetLastWriteTime(this.Name);
                    this.node.OnStreamChanged();
                }
            }
        }
    }
}
