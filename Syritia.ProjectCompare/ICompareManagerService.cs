using System;
using System.Collections.Generic;
using System.IO;

namespace Syritia.ProjectCompare {
  /// <summary>
  /// Provides services for comparing projects.
  /// </summary>
  public interface ICompareManagerService {
    /// <summary>
    /// Compares two projects to determine their structural and contentual
    /// differences.
    /// </summary>
    /// <param name="source">The source project against which the comparison
    /// should be computed.</param>
    /// <param name="reference">The reference project that serves as the basis of
    /// the comparison.</param>
    /// <param name="type">A <see cref="String"/> representing the type of the
    /// source and reference projects. It is assumed that both are projects of
    /// the same type.</param>
    /// <returns>An <see cref="EditScript"/> representing the list of edits
    /// required to transition the source into reference.</returns>
    EditScript Compare(Object source, Object reference, String type);

    /// <summary>
    /// Queries if a comparison can be computed for projects of a particular
    /// type.
    /// </summary>
    /// <param name="type">A <see cref="String"/> specifying the type of the
    /// project.</param>
    /// <returns>True if a comparison implementation exists for a project
    /// of the specified type, otherwise; false.</returns>
    Boolean CanCompare(String type);

    /// <summary>
    /// Creates an instance of an <see cref="ITreeDifferenceComputer{T}"/> component
    /// associated with tree nodes being represented by the type <typeparamref name="T"/>.
    /// </summary>
    /// <typeparam name="T">The type of the nodes that are being compared on the tree.</typeparam>
    /// <param name="accessor">The node accessor component that is used to access certain
    /// properties of the tree nodes.</param>
    /// <returns>An instance of an <see cref="ITreeDifferenceComputer{T}"/>
    /// that can be used to compute differences between a pair of <typeparamref name="T"/> nodes.</returns>
    ITreeDifferenceComputer<T> CreateTreeDifferenceComputer<T>(ITreeNodeAccessor<T> accessor);

    /// <summary>
    /// Computes the distance between to sequences with the specified comparer.
    /// When this method is used the default set of compare options will be applied.
    /// </summary>
    /// <typeparam name="T">Element type of the collections.</typeparam>
    /// <param name="source">The source sequence.</param>
    /// <param name="reference">The reference sequence.</param>
    /// <param name="equals">An equality comparer to compare individual elements
    /// in the collections.</param>
    /// <returns>An instance of a <see cref="ISequenceDistance{T}"/> object
    /// that describes the distance between the specified sequences. Distance
    /// does not capture any moves or alignments, it is just the count of
    /// deletes and insertions.</returns>
    ISequenceDistance<T> ComputeSequenceDistance<T>(IEnumerable<T> source,
      IEnumerable<T> reference, Func<T, T, Boolean> equals);

    /// <summary>
    /// Computes the distance between to sequences with the specified comparer.
    /// When this method is used the compare operation will be configured
    /// by the specified set of compare options.
    /// </summary>
    /// <typeparam name="T">Element type of the collections.</typeparam>
    /// <param name="source">The source sequence.</param>
    /// <param name="reference">The reference sequence.</param>
    /// <param name="equals">An equality comparer to compare individual elements
    /// in the collections.</param>
    /// <param name="options">Configuration options for the compare operation.</param>
    /// <returns>An instance of a <see cref="ISequenceDistance{T}"/> object
    /// that describes the distance between the specified sequences. Distance
    /// does not capture any moves or alignments, it is just the count of
    /// deletes and insertions.</returns>
    ISequenceDistance<T> ComputeSequenceDistance<T>(IEnumerable<T> source,
      IEnumerable<T> reference, Func<T, T, Boolean> equals, CompareOptions options);

    /// <summary>
    /// Loads an edit script from the specifed stream.
    /// </summary>
    /// <param name="stream">The <see cref="System.IO.Stream" /> object that should be used to load
    /// the edit script.</param>
    /// <returns>An instance of an <see cref="EditScript" /> object that captures
    /// the content loaded from the stream.</returns>
    EditScript LoadScript(Stream stream);

    /// <summary>
    /// Saves the specified edit script into a stream.
    /// </summary>
    /// <param name="script">The edit script that should be persisted into the stream.</param>
    /// <param name="stream">The <see cref="System.IO.Stream" /> object that should be used
    /// to save the specified edit script.</param>
    void SaveScript(EditScript script, Stream stream);
  }
}
