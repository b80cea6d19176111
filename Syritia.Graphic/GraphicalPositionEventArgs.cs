/*
 * Event data that carries the GraphicalPosition for the editor's PositionChanged event.
 */
using System;

namespace Syritia.Graphic
{
    [Serializable]
    public class GraphicalPositionEventArgs : EventArgs
    {
        /// <summary>
        /// GraphicalPosition is not marked serializable, so the field is skipped and reads null
        /// after deserialization.
        /// </summary>
        [NonSerialized]
        private GraphicalPosition graphicalPosition;
        public GraphicalPosition GraphicalPosition {
            get { return this.graphicalPosition; }
        }

        public GraphicalPositionEventArgs(GraphicalPosition graphicalPosition)
        {
            this.graphicalPosition = graphicalPosition;
        }
    }
}
