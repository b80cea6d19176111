/*
 * A link between two diagram objects, given by its InObject and OutObject ends.
 */
namespace Syritia.Graphic
{
    public interface IGraphicConnection
    {
        int ParentId { get; }
        int Index { get; }
        IGraphicObject InObject { get; }
        IGraphicObject OutObject { get; }
    }
}
