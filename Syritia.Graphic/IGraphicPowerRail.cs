/*
 * A left or right power rail and the link points attached to it.
 */
using System.Collections.Generic;

namespace Syritia.Graphic
{
    public interface IGraphicPowerRail : IGraphicObject
    {
        bool IsLeft { get; }
        IEnumerable<IGraphicPowerRailLink> Links { get; }
    }
}
