using System.Drawing;
using Syncfusion.Windows.Forms.Edit.Enums;
using Syncfusion.Windows.Forms.Edit.Implementation.Config;

namespace Syritia.Text
{
    /// <summary>
    /// The structured text editor: its language shows the ST keywords, and has the formats of
    /// standard and safety variables for the lexems its users add.
    /// </summary>
    public class TextEditor : TextEditorControl
    {
        private const string Keywords = "PROGRAM END_PROGRAM FUNCTION END_FUNCTION FUNCTION_BLOCK END_FUNCTION_BLOCK VAR VAR_INPUT VAR_OUTPUT VAR_IN_OUT VAR_EXTERNAL VAR_GLOBAL END_VAR CONSTANT RETAIN AT "
            + "IF THEN ELSIF ELSE END_IF CASE OF END_CASE FOR TO BY DO END_FOR WHILE END_WHILE REPEAT UNTIL END_REPEAT EXIT RETURN "
            + "AND OR XOR NOT MOD TRUE FALSE";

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

        /// <summary>
        /// True while the editor shows the values of a running PLC.
        /// </summary>
        public bool IsOnline { get; set; }
    }
}
