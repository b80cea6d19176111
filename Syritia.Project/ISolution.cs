using System;
using System.IO;

namespace Syritia.Project
{
    public interface ISolution
    {
        /// <summary>
        /// The solution node; its first node is the project.
        /// </summary>
        ContentNode Content { get; }

        /// <summary>
        /// The node a URI of CreateUri names, or null.
        /// </summary>
        ContentNode GetContentNode(Uri uri);

        ISolutionStorage SolutionStorage { get; }

        /// <summary>
        /// Stores the content tree.
        /// </summary>
        void Save();

        /// <summary>
        /// Closes the solution and its storage without saving; true when it is closed.
        /// </summary>
        bool Close();
    }

    /// <summary>
    /// Where a solution is stored.
    /// </summary>
    public interface ISolutionStorage
    {
        /// <summary>
        /// The file of the solution.
        /// </summary>
        string StoragePath { get; }

        bool IsWritable { get; }

        /// <summary>
        /// Whether a node's content is stored under a stream name "/project/folder/.../name".
        /// </summary>
        bool ExistsStream(string streamName);

        DateTime GetStreamDate(string streamName);

        /// <exception cref="FileNotFoundException">The node has no content.</exception>
        Stream OpenRead(ContentNode node);

        /// <summary>
        /// Creates or replaces the node's content; closing the stream raises the node's
        /// StreamChanged.
        /// </summary>
        Stream OpenWrite(ContentNode node);

        /// <summary>
        /// Moves the node's content to where the node is with a new name.
        /// </summary>
        void Move(ContentNode node, string name);

        /// <summary>
        /// Deletes the content of the node and its subtree.
        /// </summary>
        void Delete(ContentNode node);

        /// <summary>
        /// Releases the storage's file.
        /// </summary>
        void Close();
    }
}
