/*
 * Hooks that show help, supply tooltip text and run syntax checks, each keyed by a
 * GraphicalObjectDescriptor where an object is involved.
 */
namespace Syritia.Graphic
{
    public interface IGraphicEditorEditProvider
    {
        void ShowHelp(GraphicalObjectDescriptor graphicalObjectDescriptor);
        string GetToolTipText(string toolTipText, GraphicalObjectDescriptor graphicalObjectDescriptor);
        void PerformSyntaxCheck();
    }
}
