/*
 * Keeps an editor frame, its control and the content node it shows, together with a label for an
 * instance path. While the frame is open, each change to the node's stream reloads the node's
 * content as UTF-8 text into the frame's text editor model. Closing the frame removes both event
 * handlers. CreateInstancePathPrefix works on its own: it takes the instancepath query value from
 * a URI and turns it into a dotted prefix.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Syritia.Project;
using Syritia.Text;
using Syritia.UIFramework;

namespace Syritia.AFIntegration
{
    /// <summary>
    /// A helper class for AF PLCOpen XML editor.
    /// </summary>
    class DecoratedEditorFrame
    {
        #region Constructors and Destructors

        public DecoratedEditorFrame(IEditorFrame2 editorFrame, IEditorControl editorControl, ContentNode contentNode)
        {
            this.EditorFrame = editorFrame;
            this.EditorControl = editorControl;
            this.ContentNode = contentNode;
            this.IsCompilationNecessary = false;
            this.InstancePathLabel = new Label { AutoSize = true, Location = new Point(0, 0), Name = "instancePathLabel", TabIndex = 0, Text = string.Empty };

            // Handlers are attached only when both the frame and the node exist, because the
            // Closed handler uses both of them.
            if (this.EditorFrame != null && this.ContentNode != null)
            {
                this.EditorFrame.Closed += this.EditorFrame_Closed;
                this.ContentNode.StreamChanged += this.ContentNode_StreamChanged;
            }
        }

        #endregion

        #region Public Properties

        public IEditorFrame2 EditorFrame { get; set; }

        public IEditorControl EditorControl { get; set; }

        public ContentNode ContentNode { get; set; }

        public bool IsCompilationNecessary { get; set; }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")] 
        public Label InstancePathLabel { get; private set; }

        #endregion

        #region Public Methods

        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public static string CreateInstancePathPrefix(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            string prefix = null;
            if (!string.IsNullOrEmpty(uri.Query))
            {
                var queries = uri.Query.Split(new[] { '?', '=', '&' });
                // Splitting on '?', '=' and '&' puts an empty entry first for the leading '?',
                // then names at odd and values at even positions. For example,
                // '?a=1&InstancePath=Main%2EX' gives ['', 'a', '1', 'InstancePath', 'Main%2EX'],
                // so i=3 matches, without regard to case.
                for (var i = 1; i + 1 < queries.Length; i += 2)
                {
                    if (queries[i].ToLowerInvariant() == "instancepath")
                    {
                        prefix = queries[i + 1] + ".";
                        break;
                    }
                }
            }

            // Unescaping happens after the dot is added, so 'Main%2EX' becomes 'Main.X.'. If no
            // instancepath pair is found, null is returned.
            if (!string.IsNullOrEmpty(prefix))
            {
                prefix = Uri.UnescapeDataString(prefix);
            }

            return prefix;
        }

        #endregion

        #region Private Event Handlers

        private void EditorFrame_Closed(object sender, EventArgs e)
        {
            // Removing both handlers stops the frame and the node from calling into this object,
            // or keeping it alive, after the frame closes.
            this.EditorFrame.Closed -= this.EditorFrame_Closed;
            this.ContentNode.StreamChanged -= this.ContentNode_StreamChanged;
        }

        private void ContentNode_StreamChanged(object sender, EventArgs e)
        {
            // Only a text editor model is refreshed; other document data, or a null stream, leaves
            // the change ignored.
            var model = this.EditorFrame.Document.Data as TextEditorModel;
            if (model != null)
            {
                using (var stream = this.ContentNode.OpenRead())
                {
                    if (stream != null)
                    {
                        using (var reader = new StreamReader(stream, Encoding.UTF8))
                        {
                            model.Text = reader.ReadToEnd();
                        }
                    }
                }
            }
        }

        #endregion
    }
}
