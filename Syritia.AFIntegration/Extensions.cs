using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Syritia.Project;
using Syritia.Project.Implementation;

namespace Syritia.AFIntegration
{
    /// <summary>
    /// Provides extended functionality that cannot be offered by the Syritia namespaces
    /// </summary>
    internal static class Extensions
    {
        /// <summary>
        /// Finds the child nodes.
        /// </summary>
        /// <param name="node">node on which the function to be applied</param>
        /// <param name="type">type of node</param>
        /// <returns>list of nodes</returns>
        public static IEnumerable<ContentNode> FindChildNodes(this ContentNode node, string type)
        {
            // Direct children of the matching type come first, then matches from deeper levels, so
            // the result is ordered level by level per subtree rather than in document order.
            List<ContentNode> childNodes = new List<ContentNode>();

            foreach (ContentNode childNode in node.Nodes)
            {
                if (childNode.NodeType == type)
                {
                    childNodes.Add(childNode);
                }
            }

            foreach (ContentNode childNode in node.Nodes)
            {
                // Recursion descends into every child, matching or not, so a match nested under
                // another match is also returned. An empty Nodes collection ends the recursion.
                childNodes.AddRange(FindChildNodes(childNode, type));
            }

            return childNodes;
        }

        /// <summary>
        /// Returns the 'IProjectContentProviderContentNode' of the ContentNode
        /// </summary>
        /// <param name="node">node on which the function to be applied</param>
        /// <returns><see cref="Syritia.Project.Implementation.IProjectContentProviderContentNode"/></returns>
        public static IProjectContentProviderContentNode Implementation(this ContentNode node)
        {
            // Relies on an implicit conversion from ContentNode; no new object is built here.
            return node;
        }
        /// <summary>
        /// Selfs and subtree.
        /// </summary>
        /// <param name="contentNode">node on which the function to be applied</param>
        /// <returns>list of nodes</returns>
        public static IEnumerable<ContentNode> SelfAndSubtree(this ContentNode contentNode)
        {
            // The node itself always comes first, followed by its descendants depth-first.
            return new[] { contentNode }.Concat(contentNode.Subtree());
        }

        /// <summary>
        /// Subtrees the specified content node.
        /// </summary>
        /// <param name="contentNode">The content node.</param>
        /// <returns>list of nodes</returns>
        public static IEnumerable<ContentNode> Subtree(this ContentNode contentNode)
        {
            // Lazy iterator: the tree is walked only while the caller enumerates, so changes to
            // the tree during enumeration affect what is yielded.
            foreach (var childNode in contentNode.Nodes)
            {
                foreach (var tempNode in childNode.SelfAndSubtree())
                {
                    yield return tempNode;
                }
            }
        }

        /// <summary>
        /// Gets the name of the stream.
        /// </summary>
        /// <param name="contentNode">The content node.</param>
        /// <returns>stream name</returns>
        public static string GetStreamName(this ContentNode contentNode)
        {
            // Example: a node "Main" under folder "Logic" in project "P1" gives "/P1/Logic/Main".
            return String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}/{1}", contentNode.GetStoragePathForStructure(), contentNode.Name);
        }

        /// <summary>
        /// Gets the storage path for structure.
        /// </summary>
        /// <param name="contentNode">The content node.</param>
        /// <returns>storage path in string</returns>
        public static string GetStoragePathForStructure(this ContentNode contentNode)
        {
            StringBuilder storagePath = new StringBuilder();
            List<string> paths = new List<string>();
            // The nearest ancestor of type "Project", or the node itself if it is one. Null when
            // there is no such ancestor, in which case the loop below climbs to the root.
            ContentNode parentNode = FindParentNode(contentNode, "Project");
            if (contentNode != parentNode)
            {
                // Collects ancestor names from the innermost outward and stops before the project
                // node, so that the project is added once, by display name.
                for (ContentNode node = contentNode.Parent; node != null && node != parentNode; node = node.Parent)
                {
                    paths.Add(node.Name);
                }
            }
            if (parentNode != null)
            {
                // The project contributes its DisplayName, not its Name, unlike every other
                // segment.
                paths.Add(parentNode.DisplayName);
            }
            // Reversed so that the path reads from the outermost ancestor down to the direct
            // parent.
            for (int i = paths.Count - 1; i >= 0; i--)
            {
                storagePath.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "/{0}", paths[i]);
            }
            return storagePath.ToString();
        }

        /// <summary>
        /// Finds the parent node.
        /// </summary>
        /// <param name="contentNode">The content node.</param>
        /// <param name="parentNodeType">parent node type</param>
        /// <returns>The <see cref="ContentNode"/></returns>
        public static ContentNode FindParentNode(this ContentNode contentNode, string parentNodeType)
        {
            ContentNode parentNode = contentNode;
            // The start node itself is tested first, so a node of the requested type returns
            // itself. Returns null when no ancestor matches.
            while (null != parentNode)
            {
                if (parentNode.NodeType == parentNodeType)
                {
                    break;
                }
                parentNode = parentNode.Parent;
            }
            return parentNode;
        }
    }
}
