using System;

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

        void Close();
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

        /// <summary>
        /// Whether a node's content is stored under a stream name "/project/folder/.../name".
        /// </summary>
        bool ExistsStream(string streamName);

        DateTime GetStreamDate(string streamName);
    }
}
