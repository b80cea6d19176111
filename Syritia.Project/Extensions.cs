using System.Collections.Generic;
using System.Linq;

namespace Syritia.Project
{
    public static class Extensions
    {
        /// <summary>
        /// The project node that holds the node, or the node itself when it is a project.
        /// </summary>
        public static ContentNode ParentProject(this ContentNode node)
        {
            while (node != null && node.NodeType != "Project")
            {
                node = node.Parent;
            }

            return node;
        }

        /// <summary>
        /// The node and every node below it, parents first.
        /// </summary>
        public static IEnumerable<ContentNode> TraverseTree(this ContentNode node)
        {
            return new[] { node }.Concat(node.Nodes.SelectMany(n => n.TraverseTree()));
        }
    }
}
