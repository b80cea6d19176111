using System;
using System.Collections.Generic;

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// Provides an infrastructure source and reference node pair comparison.
    /// </summary>
    /// <typeparam name="T">The type of the nodes that are being compared on the tree.</typeparam>
    public interface ITreeNodeAccessor<T>
    {
        /// <summary>
        /// Accesses the name of the specified node.
        /// </summary>
        /// <param name="node">The node whose name is to be retrieved.</param>
        /// <returns>The name of the specified <paramref name="node"/>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="node"/>
        /// is null.</exception>
        String AccessName(T node);

        /// <summary>
        /// Accesses the collection of children of the specified node.
        /// </summary>
        /// <param name="node">The node whose children are to be retrieved.</param>
        /// <returns>The collection of children associated with the specified
        /// <paramref name="node"/>. If the node cannot contains any children, an
        /// empty collection should be returned.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="node"/>
        /// is null.</exception>
        IEnumerable<T> AccessChildren(T node);

        /// <summary>
        /// Returns the type of the specified node.
        /// </summary>
        /// <param name="node">The node whose type should be inspected.</param>
        /// <returns>The type of the specified <paramref name="node"/>, which typically
        /// can be retrieved through the <c>GetType()</c> method.</returns>
        String AccessType(T node);

        /// <summary>
        /// Calculates the similarity between the source and the reference nodes
        /// and returns the result.
        /// </summary>
        /// <param name="source">The source node from the comparison.</param>
        /// <param name="reference">The reference node from the comparison.</param>
        /// <param name="childMatchRate">A function that determines the recursive
        /// match rate amongst the children.</param>
        /// <returns>A <see cref="Similarity"/> describing how similar the
        /// specified nodes are.</returns>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="source" />
        /// is null.</para>-or-<para><paramref name="reference" /> is null.</para></exception>
        Similarity CalculateSimilarity(T source, T reference, 
          Func<Single> childMatchRate);

        /// <summary>
        /// Verifies if the specified similarity metrics between a pair of nodes
        /// is acceptable or not.
        /// </summary>
        /// <param name="similarity">The computed similarity metric between two nodes.</param>
        /// <returns>True if the similarity metric is acceptable, otherwise; if the
        /// metrics indicate that the nodes are structurally different (e.g. they have
        /// nothing in common and non of the children are similar) then false must
        /// be returned.</returns>
        bool VerifySimilarity(Similarity similarity);
    }
}
