using System;

namespace Syritia.ProjectCompare {
  /// <summary>
  /// Provides a service for creating and publishing tree difference views.
  /// </summary>
  public interface IDifferenceView {
    /// <summary>
    /// Publishes the specified edit script into the view.
    /// </summary>
    /// <param name="script">The edit script that should be displayed.</param>
    /// <param name="sourceData">Data for the source.</param>
    /// <param name="refData">Data for the reference.</param>
    void Publish(EditScript script, Object sourceData, Object refData);

    /// <summary>
    /// Get or sets the selected difference whose associated source and
    /// reference elements are highlighted in the view.
    /// </summary>
    EditScript SelectedDifference { get; set; }

    /// <summary>
    /// Gets the collection of displayed differences.
    /// </summary>
    EditScript Differences { get; }

    /// <summary>
    /// Occurs when the selected difference has changed.
    /// </summary>
    event EventHandler SelectedDifferenceChanged;

    /// <summary>
    /// Occurs when the contents of the difference control have changed.
    /// </summary>
    event EventHandler DifferencesChanged;
  }
}
