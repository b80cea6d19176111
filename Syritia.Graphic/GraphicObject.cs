using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Syritia.Graphic
{
    /// <summary>
    /// An object of a graphic body read from its PLCopen XML element (a variable, label, jump or
    /// return), and the base of the other objects. Kind is the element name; Text is what the
    /// object shows: the expression, the label, the contact's variable or the comment's content.
    /// </summary>
    public class GraphicObject : IGraphicObject
    {
        internal readonly List<GraphicConnection> Incoming = new List<GraphicConnection>();

        internal readonly List<GraphicConnection> Outgoing = new List<GraphicConnection>();

        public GraphicObject(XElement element)
        {
            var position = element.Element("position");
            this.Element = element;
            this.Kind = element.Name.LocalName;
            this.LocalId = (int)element.Attribute("localId");
            this.XPosition = position == null ? 0 : (int)(float)position.Attribute("x");
            this.YPosition = position == null ? 0 : (int)(float)position.Attribute("y");
            this.ExecutionOrderId = (int?)element.Attribute("executionOrderId") ?? 0;
            var text = (string)element.Element("expression") ?? (string)element.Element("variable") ?? (string)element.Attribute("label") ?? (string)element.Element("content");
            this.Text = text == null ? null : text.Trim();
        }

        /// <summary>
        /// A part of another object (a block's pin, a rail's link): it has the parent's position,
        /// and its element is the part's own (the pin's variable, the link's connection point).
        /// </summary>
        protected GraphicObject(GraphicObject parent, XElement element, string kind, string text, int index)
        {
            this.Parent = parent;
            this.Element = element;
            this.Kind = kind;
            this.Text = text;
            this.Index = index;
            this.XPosition = parent.XPosition;
            this.YPosition = parent.YPosition;
            this.ExecutionOrderId = parent.ExecutionOrderId;
        }

        public string Kind { get; private set; }

        public string Text { get; protected set; }

        /// <summary>
        /// Parts get ids after the largest id of the body, in the order they are read.
        /// </summary>
        public int LocalId { get; internal set; }

        public int XPosition { get; private set; }

        public int YPosition { get; private set; }

        public bool HasPredecessors
        {
            get { return this.Incoming.Count > 0; }
        }

        public bool HasSuccessors
        {
            get { return this.Outgoing.Count > 0; }
        }

        public IGraphicObject Parent { get; private set; }

        public IEnumerable<IGraphicObject> Successors
        {
            get { return this.Outgoing.Select(c => c.InObject); }
        }

        public IEnumerable<IGraphicObject> Predecessors
        {
            get { return this.Incoming.Select(c => c.OutObject); }
        }

        public string Label
        {
            get { return this.Kind == "label" || this.Kind == "jump" ? this.Text : null; }
        }

        /// <summary>
        /// The number of the group of connected objects, counted in the order of the body from 1.
        /// </summary>
        public int NetworkNumber { get; internal set; }

        public int ExecutionOrderId { get; private set; }

        /// <summary>
        /// The part's place in its parent; 0 for an object of the body.
        /// </summary>
        internal int Index { get; private set; }

        internal XElement Element { get; private set; }

        internal virtual IEnumerable<GraphicObject> Parts
        {
            get { return Enumerable.Empty<GraphicObject>(); }
        }

        protected static Edge ReadEdge(XElement element)
        {
            var edge = (string)element.Attribute("edge");
            return edge == "rising" ? Edge.Rising : edge == "falling" ? Edge.Falling : Edge.None;
        }

        protected static StorageModifier ReadStorage(XElement element)
        {
            var storage = (string)element.Attribute("storage");
            return storage == "set" ? StorageModifier.Set : storage == "reset" ? StorageModifier.Reset : StorageModifier.None;
        }
    }
}
