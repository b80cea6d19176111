using System;

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// Provides infrastructure for computing a minimal difference between two
    /// complex projects.
    /// </summary>
    public interface IProjectComparer
    {
        /// <summary>
        /// Compares the specified source design with a reference design and returns
        /// a minimal list of edits required to transition the source to reference.
        /// </summary>
        /// <param name="source">The source project that requires modification.</param>
        /// <param name="reference">The reference project that drives the comparison.</param>
        /// <returns>An <see cref="EditScript"/> that captures minimal set of edits
        /// for transitioning the source project into the reference.</returns>
        EditScript Compare(Object source, Object reference);
    }
}
