using System.Xml.Linq;

namespace Syritia.Graphic
{
    /// <summary>
    /// A contact or coil element of a ladder body; Text is its variable.
    /// </summary>
    public class GraphicContact : GraphicObject, IGraphicContact
    {
        public GraphicContact(XElement element)
            : base(element)
        {
            this.Negated = (bool?)element.Attribute("negated") ?? false;
            this.Edge = ReadEdge(element);
            this.StorageModifier = ReadStorage(element);
        }

        public bool Negated { get; private set; }

        public Edge Edge { get; private set; }

        public StorageModifier StorageModifier { get; private set; }

        public ContactType ContactType
        {
            get { return this.Kind == "coil" ? ContactType.Coil : ContactType.Contact; }
        }
    }
}
