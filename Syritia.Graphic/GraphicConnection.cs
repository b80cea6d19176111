namespace Syritia.Graphic
{
    /// <summary>
    /// A connection element: InObject is the object (or pin, or rail link) whose connection point
    /// holds it, OutObject the one its refLocalId and formalParameter name. ParentId is the id of
    /// the body object that holds the connection point, Index the place of the pin or link in it.
    /// </summary>
    public class GraphicConnection : IGraphicConnection
    {
        internal GraphicConnection(GraphicObject inObject, GraphicObject outObject)
        {
            this.InObject = inObject;
            this.OutObject = outObject;
            this.ParentId = (inObject.Parent ?? inObject).LocalId;
            this.Index = inObject.Index;
            inObject.Incoming.Add(this);
            outObject.Outgoing.Add(this);
        }

        public int ParentId { get; private set; }

        public int Index { get; private set; }

        public IGraphicObject InObject { get; private set; }

        public IGraphicObject OutObject { get; private set; }
    }
}
