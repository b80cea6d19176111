namespace Syritia.UIFramework
{
    /// <summary>
    /// A service the UI framework runs on every editor frame it opens for a document.
    /// </summary>
    public interface IEditorInitializer
    {
        void Initialize(IEditorFrame2 editorFrame);
    }
}
