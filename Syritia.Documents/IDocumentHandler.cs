using System;
using System.Collections.Generic;
using Syritia.UIFramework;

namespace Syritia.Documents
{
    /// <summary>
    /// Opens the documents of content nodes and keeps them until they are released.
    /// </summary>
    public interface IDocumentHandler
    {
        IEnumerable<IDocument> OpenDocuments { get; }

        /// <summary>
        /// Opens the node a URI names as a document of the type; the same node and type give the
        /// same document until it is released.
        /// </summary>
        IDocument OpenDocument(string documentType, Uri uri, bool writable);
    }

    public interface IDocument : IEditorDocument
    {
        string DocumentType { get; }

        void Release();
    }
}
