namespace Syritia.Text
{
    /// <summary>
    /// Editing a text editor's lines; lines and columns are 1-based.
    /// </summary>
    public interface ITextEditorEdit
    {
        int LineCount { get; }

        void InsertText(int line, int column, string text);
    }
}
