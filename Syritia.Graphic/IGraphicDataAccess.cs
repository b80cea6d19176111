/*
 * Read-only view of a diagram: its objects and the connections between them.
 */
using System.Collections.Generic;

namespace Syritia.Graphic
{
    public interface IGraphicDataAccess
    {
        IEnumerable<IGraphicObject> GraphicObjects { get; }
        IEnumerable<IGraphicConnection> GraphicConnections { get; }
    }
}
