/*
 * A connection point on a power rail; descriptors identify a connection that ends here by the
 * rail's first link.
 */
namespace Syritia.Graphic
{
    public interface IGraphicPowerRailLink : IGraphicObject
    {
        IGraphicPowerRail PowerRail { get; }
    }
}
