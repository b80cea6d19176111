using System.Linq;
using Syritia.Compiler.Model;

namespace Syritia.Graphic
{
    /// <summary>
    /// Not bound to a specific interface to prevent assembly loads and reduce installation size and complexity.
    /// </summary>
    public class GraphicalObjectDescriptor
    {
        private string objectKind;
        /// <summary>
        /// Is identical with node name (in serialization).
        /// </summary>
        public string ObjectKind
        {
            get { return objectKind; }
            set { objectKind = value; }
        }
        private string objectType;
        public string ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }
        private readonly string objectIdentifier;
        public string ObjectIdentifier
        {
            get { return objectIdentifier; }
        }

		private string objectName;
        public string ObjectName 
		{ 
			get { return objectName; } 
			set { objectName = value; } 
		}
        private string comment;
        public string Comment { get { return comment; } set { comment = value; } }

        private GraphicalObjectDescriptor parent;
        /// <summary>
        /// The parent for IEC contacts is the PLC Open global variable, for function block parameters it's the funtion block. 
        /// If an input is not associated to a function block parameter the parent is <see langword="null"/>.
        /// </summary>
        public GraphicalObjectDescriptor Parent { get { return parent; } set { parent = value; } }

        /// <summary>
        /// Uses the object's local id as its identifier, so two descriptors for the same diagram
        /// element compare by that id.
        /// </summary>
        protected GraphicalObjectDescriptor(IGraphicObject obj)
		{
		    objectIdentifier = obj.LocalId.ToString();
		}

	    /// <summary>
	    /// The identifier joins the in and out ids with '#', e.g. in 12 and out 7 give "12#7". A
	    /// link on a power rail is replaced by the rail's first link, so every connection to the
	    /// same rail yields the same id on that side.
	    /// </summary>
	    protected GraphicalObjectDescriptor(IGraphicConnection conn)
        {
            int inLocalId = conn.InObject.LocalId;
            int outLocalId = conn.OutObject.LocalId;

            IGraphicPowerRailLink link = conn.InObject as IGraphicPowerRailLink;
            if (link != null)
            {
                // First() throws if the rail has no links; a rail reached through one of its links
                // always has at least that one.
                inLocalId = link.PowerRail.Links.First().LocalId;
            }

            link = conn.OutObject as IGraphicPowerRailLink;
            if (link != null)
            {
                outLocalId = link.PowerRail.Links.First().LocalId;
            }

            objectIdentifier = inLocalId + "#" + outLocalId;
        }
    }
}
