using System;
using System.Drawing;
using Syncfusion.Windows.Forms.Edit.Enums;
using Syncfusion.Windows.Forms.Edit.Implementation.Config;
using Syritia.UIFramework;

namespace Syritia.Text
{
    /// <summary>
    /// The structured text editor: its language shows the ST keywords, and has the formats of
    /// standard and safety variables for the lexems its users add. It edits the text of its
    /// document model; a text the model gets from elsewhere (loaded, stored) is the unmodified one.
    /// </summary>
    public class TextEditor : TextEditorControl, IEditorControl
    {
        private const string Keywords = "PROGRAM END_PROGRAM FUNCTION END_FUNCTION FUNCTION_BLOCK END_FUNCTION_BLOCK VAR VAR_INPUT VAR_OUTPUT VAR_IN_OUT VAR_EXTERNAL VAR_GLOBAL END_VAR CONSTANT RETAIN AT "
            + "IF THEN ELSIF ELSE END_IF CASE OF END_CASE FOR TO BY DO END_FOR WHILE END_WHILE REPEAT UNTIL END_REPEAT EXIT RETURN "
            + "AND OR XOR NOT MOD TRUE FALSE";

        private TextEditorModel model;

        private string storedText;

        private bool copying;

        public TextEditor()
        {
            this.Language.Formats.Add(new ConfigFormat("KeyWord", Color.Blue, Color.Empty));
            this.Language.Formats.Add(new ConfigFormat("Variable", Color.DarkCyan, Color.LightSkyBlue));
            this.Language.Formats.Add(new ConfigFormat("SafetyVariable", Color.DarkRed, Color.Khaki));
            foreach (var keyword in Keywords.Split(' '))
            {
                this.Language.Lexems.Add(new ConfigLexem(keyword, string.Empty, FormatType.LiteralBased, false) { FormatName = "KeyWord" });
            }

            this.Language.ResetCaches();
        }

        public event EventHandler IsModifiedChanged;

        /// <summary>
        /// True while the text differs from the text loaded or last stored.
        /// </summary>
        public bool IsModified { get; private set; }

        public TextEditorModel Model
        {
            set
            {
                this.model = value;
                value.TextChanged += (sender, e) => this.Copy(true);
                this.Copy(true);
            }
        }

        /// <summary>
        /// True while the editor shows the values of a running PLC.
        /// </summary>
        public bool IsOnline { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Copy(false);
        }

        /// <summary>
        /// Copies the text from the model (as the unmodified text) or to it, then tells whether it
        /// differs from the unmodified text.
        /// </summary>
        private void Copy(bool fromModel)
        {
            if (this.model == null || this.copying)
            {
                return;
            }

            this.copying = true;
            if (fromModel)
            {
                this.Text = this.model.Text;
                this.storedText = this.Text;
            }
            else
            {
                this.model.Text = this.Text;
            }

            this.copying = false;
            if (this.IsModified != (this.Text != this.storedText))
            {
                this.IsModified = !this.IsModified;
                this.IsModifiedChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
