using System.Windows.Forms;

namespace Syritia.UIFramework
{
    /// <summary>
    /// A window of the main window: a control bar or an editor frame.
    /// </summary>
    public interface IFrameworkWindow2
    {
        string Caption { get; set; }

        Control Control { get; }
    }
}
