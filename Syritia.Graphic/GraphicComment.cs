using System.Xml.Linq;

namespace Syritia.Graphic
{
    /// <summary>
    /// A comment element; Text is the text of its content.
    /// </summary>
    public class GraphicComment : GraphicObject, IGraphicComment
    {
        public GraphicComment(XElement element)
            : base(element)
        {
        }
    }
}
