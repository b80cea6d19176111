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
    /// Type=".fbd" in &lt;UserData&gt;). A node's stream is the file at its path under X.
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
            this.ReadNodes(project, projectNode);
            return solution;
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

                parent.Add(node);
                this.ReadNodes(child, node);
            }
        }

        private Stream OpenRead(ContentNode node)
        {
            var names = new System.Collections.Generic.List<string>();
            for (var n = node; n.NodeType != "Project"; n = n.Parent)
            {
                names.Insert(0, n.Name);
            }

            return File.OpenRead(System.IO.Path.Combine(new[] { this.ContentFolder }.Concat(names).ToArray()));
        }
    }
}
