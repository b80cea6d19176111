using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Syritia.Graphic
{
    /// <summary>
    /// A left or right power rail; its links are the connection points of the element
    /// (connectionPointOut on the left rail, connectionPointIn on the right one).
    /// </summary>
    public class GraphicPowerRail : GraphicObject, IGraphicPowerRail
    {
        private readonly List<GraphicPowerRailLink> links = new List<GraphicPowerRailLink>();

        public GraphicPowerRail(XElement element)
            : base(element)
        {
            foreach (var point in element.Elements(this.IsLeft ? "connectionPointOut" : "connectionPointIn"))
            {
                this.links.Add(new GraphicPowerRailLink(this, point, this.links.Count));
            }
        }

        public bool IsLeft
        {
            get { return this.Kind == "leftPowerRail"; }
        }

        public IEnumerable<IGraphicPowerRailLink> Links
        {
            get { return this.links; }
        }

        internal override IEnumerable<GraphicObject> Parts
        {
            get { return this.links; }
        }
    }
}
