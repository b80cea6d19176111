using System;

namespace Syritia.Text
{
    /// <summary>
    /// The document model of a text editor: its text, as the editor holds it.
    /// </summary>
    public class TextEditorModel
    {
        private string text;

        /// <summary>
        /// Raised when the text is set, e.g. reloaded from the stored worksheet.
        /// </summary>
        public event EventHandler TextChanged;

        public string Text
        {
            get { return this.text; }

            set
            {
                this.text = value;
                this.TextChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
