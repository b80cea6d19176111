/*
 * Common shape of each diagram element: a local id, a position, the graph neighbours before and
 * after it, a label, and its network number and execution order.
 */
using System.Collections.Generic;

namespace Syritia.Graphic
{
    public interface IGraphicObject
    {
        /// <summary>
        /// GraphicalObjectDescriptor turns this value into its ObjectIdentifier string.
        /// </summary>
        int LocalId { get; }

        int YPosition { get; }
        int XPosition { get; }

        bool HasPredecessors { get; }
        bool HasSuccessors { get; }

        IGraphicObject Parent { get; }
        IEnumerable<IGraphicObject> Successors { get; }
        IEnumerable<IGraphicObject> Predecessors { get; }

        string Label { get; }

        int NetworkNumber { get; }
        int ExecutionOrderId { get; }
    }
}
