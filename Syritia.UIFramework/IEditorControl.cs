using System;

namespace Syritia.UIFramework
{
    /// <summary>
    /// An editor control that tracks whether its content differs from the stored one.
    /// </summary>
    public interface IEditorControl
    {
        event EventHandler IsModifiedChanged;

        bool IsModified { get; }
    }
}
