using System;
using System.ComponentModel;
using System.IO;

namespace Syritia.UIFramework
{
    /// <summary>
    /// An editor window of one document type.
    /// </summary>
    public interface IEditorFrame2 : IFrameworkWindow2, IServiceProvider
    {
        event CancelEventHandler Closing;

        /// <summary>
        /// Raised once the frame is closed.
        /// </summary>
        event EventHandler Closed;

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

        /// <summary>
        /// The document's model, e.g. an IGraphicDataAccess for ".fbd".
        /// </summary>
        object Data { get; }

        /// <summary>
        /// The document's content as the editor holds it.
        /// </summary>
        Stream GetStream();
    }
}
