/*
 * A free-text comment in the diagram, exposed read-only through Text.
 */
namespace Syritia.Graphic
{
    public interface IGraphicComment : IGraphicObject
    {
        string Text { get; }
    }
}
