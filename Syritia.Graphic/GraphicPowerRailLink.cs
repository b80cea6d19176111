using System.Xml.Linq;

namespace Syritia.Graphic
{
    /// <summary>
    /// A connection point of a power rail; Text is its formal parameter, if any.
    /// </summary>
    public class GraphicPowerRailLink : GraphicObject, IGraphicPowerRailLink
    {
        public GraphicPowerRailLink(GraphicPowerRail rail, XElement point, int index)
            : base(rail, point, "link", (string)point.Attribute("formalParameter"), index)
        {
            this.PowerRail = rail;
        }

        public IGraphicPowerRail PowerRail { get; private set; }
    }
}
