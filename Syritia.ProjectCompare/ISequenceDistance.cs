using System.Collections.Generic;

namespace Syritia.ProjectCompare {
  /// <summary>
  /// Provides a disctionary-based sequence distance result with list of LCS and its moves. The
  /// values generated from the distane algorithm are only for consumption within the scope of
  /// the sequence distance computation and are removed as soon as the sequence distance is
  /// computed.
  /// </summary>
  /// <typeparam name="T">The type of the elements in the sequence.</typeparam>
  public interface ISequenceDistance<T> {
    /// <summary>
    /// Gets the result of the longest common subsequence calculation.
    /// </summary>
    IEnumerable<T> Lcs { get; }

    /// <summary>
    /// Gets the source sequence of the distance.
    /// </summary>
    IEnumerable<T> SourceSequence { get; }

    /// <summary>
    /// Gets the reference sequence of the distance.
    /// </summary>
    IEnumerable<T> ReferenceSequence { get; }
  }
}
