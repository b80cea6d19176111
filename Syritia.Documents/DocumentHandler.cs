/*
 * Keeps one document for each pair of document type and URI. OpenDocument returns the kept
 * document if there is one; otherwise it finds the content node in an open solution, reads it as
 * text or as graphic data, and keeps the result. Document reads its stream back from that model or
 * from the node. Release drops the document from the handler's list, so the next open reads the
 * node again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Syritia.Components;
using Syritia.Graphic;
using Syritia.Project;
using Syritia.Text;

namespace Syritia.Documents
{
    /// <summary>
    /// Opens worksheet nodes of the open solutions; ".fbd" and ".ld" documents hold the graphic
    /// model that IIecGraphicDataFactoryService reads from the node's stream, ".st" documents the
    /// node's text.
    /// </summary>
    public class DocumentHandler : SyritiaComponent, IDocumentHandler
    {
        /// <summary>
        /// Documents opened and not yet released; Document.Release removes its own entry from this
        /// list.
        /// </summary>
        private readonly List<Document> documents = new List<Document>();

        public IEnumerable<IDocument> OpenDocuments
        {
            // A copy, so callers can release documents while going through the result.
            get { return this.documents.ToArray(); }
        }

        public IDocument OpenDocument(string documentType, Uri uri, bool writable)
        {
            // A document is reused only when both type and URI match; the same URI opened as
            // another type gives a second document.
            var document = this.documents.FirstOrDefault(d => d.DocumentType == documentType && d.Uri == uri);
            if (document == null)
            {
                // Solutions are asked in their order, and the first that returns a node wins.
                var node = this.GetService<ISolutionManagerService>().OpenSolutions
                    .Select(s => s.GetContentNode(uri)).FirstOrDefault(n => n != null);
                if (node == null)
                {
                    throw new ArgumentException("No open solution holds '" + uri + "'.", "uri");
                }

                // The type is compared with its leading dot; every other type is read as graphic.
                if (documentType == ".st")
                {
                    using (var reader = new StreamReader(node.OpenRead(), Encoding.UTF8))
                    {
                        document = new Document(this, documentType, uri, new TextEditorModel { Text = reader.ReadToEnd() }, node);
                    }
                }
                else
                {
                    using (var stream = node.OpenRead())
                    using (var reader = XmlReader.Create(stream))
                    {
                        // The language name comes from the type, so ".fbd" becomes "FBD".
                        var data = this.GetService<IIecGraphicDataFactoryService>().Read(reader, documentType.TrimStart('.').ToUpperInvariant());
                        document = new Document(this, documentType, uri, data, node);
                    }
                }

                // A document is kept only after reading succeeds, so a read that throws leaves the
                // list unchanged.
                this.documents.Add(document);
            }

            return document;
        }

        private class Document : IDocument
        {
            private readonly DocumentHandler handler;

            private readonly ContentNode node;

            public Document(DocumentHandler handler, string documentType, Uri uri, object data, ContentNode node)
            {
                this.handler = handler;
                this.node = node;
                this.DocumentType = documentType;
                this.Uri = uri;
                this.Data = data;
            }

            public string DocumentType { get; private set; }

            public Uri Uri { get; private set; }

            public object Data { get; private set; }

            /// <summary>
            /// A text as its editor holds it; graphic documents are not edited: the stored content.
            /// </summary>
            public Stream GetStream()
            {
                // A text document gives the UTF-8 bytes of the current editor text; a graphic one
                // reopens the node.
                var model = this.Data as TextEditorModel;
                return model == null ? this.node.OpenRead() : new MemoryStream(Encoding.UTF8.GetBytes(model.Text));
            }

            public void Release()
            {
                this.handler.documents.Remove(this);
            }
        }
    }
}
