using System.Windows.Forms;

namespace Syritia.UIFramework
{
    /// <summary>
    /// Creates the control of an editor frame.
    /// </summary>
    public interface IEditorFactory2
    {
        Control CreateEditor(IEditorFrame2 frame);
    }
}
