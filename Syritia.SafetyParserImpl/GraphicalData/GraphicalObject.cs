/*
 * Base node of the graphical data, holding an object index, a bounding box, predecessor and
 * successor lists, and the connection list shared with the other nodes. Each link is stored on
 * both nodes and added once to the connection list as a pair of object indexes, predecessor first.
 */
using System;
using System.Collections.Generic;
using Syritia.Utilities;

namespace Syritia.SafetyParserImpl.GraphicalData
{
    internal class GraphicalObject
    {
        private UInt32 objectIndex;
        private UInt32 x_start;
        private UInt32 y_start;
        private UInt32 x_end;
        private UInt32 y_end;
        private IList<GraphicalObject> predecessorList;
        private IList<GraphicalObject> successorList;
        private IList<Connection> connectionList;

        public UInt32 ObjectIndex { get { return objectIndex; } }
        public UInt32 StartX { get { return x_start; } set { x_start = value; } }
        public UInt32 StartY { get { return y_start; } set { y_start = value; } }
        public UInt32 EndX { get { return x_end; } set { x_end = value; } }
        public UInt32 EndY { get { return y_end; } set { y_end = value; } }
        public IList<GraphicalObject> PredecessorList { get { return predecessorList; } }
        public IList<GraphicalObject> SuccessorList { get { return successorList; } }

        /// <summary>
        /// The index is taken from the caller's counter, which is then advanced, so nodes built
        /// from one counter get consecutive indexes.
        /// </summary>
        public GraphicalObject(ref UInt32 objectIndex, IList<Connection> connectionList)
        {
            if (connectionList == null) { throw new ArgumentNullException("connectionList"); }

            this.objectIndex = objectIndex;
            objectIndex++;
            this.predecessorList = new List<GraphicalObject>();
            this.successorList = new List<GraphicalObject>();
            this.connectionList = connectionList;
        }

        /// <summary>
        /// Duplicates are not checked, so calling this and the matching AddSuccessor on the other
        /// node records the link twice.
        /// </summary>
        public void AddPredecessor(GraphicalObject predecessor)
        {
            if (predecessor == null) { throw new ArgumentNullException("predecessor"); }

            predecessorList.Add(predecessor);
            predecessor.SuccessorList.Add(this);
            connectionList.Add(new Connection(predecessor.ObjectIndex, this.ObjectIndex));
        }

        public void AddSuccessor(GraphicalObject successor)
        {
            if (successor == null) { throw new ArgumentNullException("successor"); }

            successorList.Add(successor);
            successor.PredecessorList.Add(this);
            // The connection puts this node's index first, the same direction AddPredecessor
            // records.
            connectionList.Add(new Connection(this.ObjectIndex, successor.ObjectIndex));
        }

        /// <summary>
        /// Only the bounds are hashed here; index and links are left out, and subclasses append
        /// their own fields after calling this.
        /// </summary>
        public virtual void CalculateCrc(IUtility utility)
        {
            if (utility == null) { throw new ArgumentNullException("utility"); }
            utility.CalculateCrc32FromUInt(this.StartX);
            utility.CalculateCrc32FromUInt(this.StartY);
            utility.CalculateCrc32FromUInt(this.EndX);
            utility.CalculateCrc32FromUInt(this.EndY);
        }
    }
}
