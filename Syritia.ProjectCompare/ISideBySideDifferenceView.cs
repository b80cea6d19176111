namespace Syritia.ProjectCompare {
  /// <summary>
  /// Provides a mechanism for publishing a view that displays two hierarhial documents
  /// side by side, highlights differences between corresponding nodes and permits modifying
  /// the source to commit to reference.
  /// </summary>
  public interface ISideBySideDifferenceView : IDifferenceView{
    /// <summary>
    /// Gets or sets the title of the left document.
    /// </summary>
    string LeftTitle { get; set; }

    /// <summary>
    /// Gets or sets the title of the right document.
    /// </summary>
    string RightTitle { get; set; }

    /// <summary>
    /// Gets or sets a value specifying whether changes in vertical scroll
    /// bars should produce corresponding changes in the adjacent one.
    /// </summary>
    bool HasSynchronizedScrolling { get; set; }
  }
}
