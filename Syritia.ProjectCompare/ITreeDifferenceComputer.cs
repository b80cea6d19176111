namespace Syritia.ProjectCompare {
  /// <summary>
  /// Provides an infrastructure to compute differences between two nodes of a tree
  /// based on certain structural aspects of those nodes.
  /// </summary>
  /// <typeparam name="T">The type of the nodes that are being compared on the tree.</typeparam>
  public interface ITreeDifferenceComputer<T> {
    /// <summary>
    /// Gets the accessor associated with this service.
    /// </summary>
    ITreeNodeAccessor<T> Accessor { get; }

    /// <summary>
    /// Compares the source node with the reference and generates a call onto
    /// the specified <paramref name="callback" /> with the corresponding
    /// edit operations required to transition the source as close to the
    /// reference node as possible.
    /// </summary>
    /// <param name="source">The source node that will be modified.</param>
    /// <param name="reference">The reference node that is used as the basis
    /// of the comparison.</param>
    /// <param name="callback">A callback object that dictates which action
    /// should be take to transition the source into the reference node.</param>
    void Compute(T source, T reference, IComputationCallback<T> callback);
  }
}
