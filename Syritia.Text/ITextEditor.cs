namespace Syritia.Text
{
    /// <summary>
    /// A text editor as its users see it: its text and whether the user may edit it.
    /// </summary>
    public interface ITextEditor
    {
        string Text { get; }

        bool ReadOnly { get; set; }
    }
}
