using System;
using System.ComponentModel;

namespace Syritia.UIFramework
{
    /// <summary>
    /// An editor window of one document type.
    /// </summary>
    public interface IEditorFrame2 : IFrameworkWindow2
    {
        event CancelEventHandler Closing;

        string DocumentType { get; }

        string IconName { get; set; }

        /// <summary>
        /// The document the editor shows, or null.
        /// </summary>
        IEditorDocument Document { get; }

        /// <summary>
        /// Ends the set-up of a new frame: the frame is shown.
        /// </summary>
        void EndInit();
    }

    public interface IEditorDocument
    {
        Uri Uri { get; }
    }
}
