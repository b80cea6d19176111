/*
 * A function or function block in a diagram, with its type name, instance name, block kind and
 * parameters, which are themselves graphic objects.
 */
using System.Collections.Generic;

namespace Syritia.Graphic
{
    public interface IGraphicFunctionBlock : IGraphicObject
    {
        string TypeName { get; }
        string InstanceName { get; }
        BlockType BlockType { get; }
        IEnumerable<IGraphicParameter> Parameters { get; }
    }
}
