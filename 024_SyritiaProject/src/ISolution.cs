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

        void Close();
    }

    /// <summary>
    /// Where a solution is stored.
    /// </summary>
    public interface ISolutionStorage
    {
    }
}
