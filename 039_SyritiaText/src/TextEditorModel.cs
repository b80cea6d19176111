namespace Syritia.Text
{
    /// <summary>
    /// The document model of a text editor: its text.
    /// </summary>
    public class TextEditorModel
    {
        public string Text { get; set; }
    }
}
