using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syritia.UIFramework
{
    /// <summary>
    /// The main window: its control bar frames, editor frames, title and status bar.
    /// </summary>
    public interface IUIFramework2
    {
        /// <summary>
        /// Raised when the main window is about to close; a handler may cancel.
        /// </summary>
        event CancelEventHandler ApplicationClosing;

        IDictionary<string, IFrameworkWindow2> ControlBarFrameDictionary { get; }

        IEnumerable<IEditorFrame2> Editors { get; }

        /// <summary>
        /// The editor frame that holds the focus, or null.
        /// </summary>
        IFrameworkWindow2 FocusedFrameworkWindow { get; }

        /// <summary>
        /// The solution part of the main window's title.
        /// </summary>
        string SolutionName { get; set; }

        string StatusText { get; set; }

        IWin32Window UIParent { get; }

        /// <summary>
        /// Opens a new editor frame for a document type without a document.
        /// </summary>
        /// <exception cref="InvalidOperationException">No editor is registered for the type.</exception>
        IEditorFrame2 OpenEditor(string documentType);

        /// <summary>
        /// Opens a new editor frame for the document a URI names.
        /// </summary>
        /// <exception cref="InvalidOperationException">No editor is registered for the type.</exception>
        IEditorFrame2 OpenEditor(string documentType, Uri document);

        /// <summary>
        /// Closes the frames; a frame whose Closing handler cancels stays open.
        /// </summary>
        void CloseEditors(IEnumerable<IEditorFrame2> editors);

        /// <summary>
        /// Shows the wait cursor until the result is disposed.
        /// </summary>
        IDisposable DisplayWaitCursor();
    }
}
