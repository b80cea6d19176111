using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Syritia.Components;

namespace Syritia.Graphic
{
    /// <summary>
    /// Reads and writes graphic bodies as PLCopen XML: the native format is the body element
    /// without namespace, the PLCopen format the same elements in the given namespace. Objects are
    /// written from the elements they were read from.
    /// </summary>
    public class IecGraphicDataFactory : SyritiaComponent, IIecGraphicDataFactoryService
    {
        public IGraphicDataAccess Read(XmlReader reader, string language)
        {
            return this.Import(reader, 1, 1, language, string.Empty);
        }

        public void Write(IGraphicDataAccess data, XmlWriter writer)
        {
            this.Export(data, writer, string.Empty);
        }

        /// <summary>
        /// The objects of the body (parts with their object) as an FBD body; connections to
        /// objects left out are dropped.
        /// </summary>
        public string Write(IEnumerable<IGraphicObject> graphicObjects)
        {
            return body("FBD", graphicObjects, XNamespace.None).ToString();
        }

        public IEnumerable<IGraphicObject> Read(string text)
        {
            return new GraphicData(XElement.Parse(text)).GraphicObjects;
        }

        /// <summary>
        /// The body is the first element named like the language, else the document element.
        /// </summary>
        public IGraphicDataAccess Import(XmlReader reader, float scalingX, float scalingY, string language, string plcOpenNamespace)
        {
            XNamespace ns = plcOpenNamespace;
            var root = XElement.Load(reader);
            var body = new XElement(root.DescendantsAndSelf(ns + language).FirstOrDefault() ?? root);
            foreach (var element in body.DescendantsAndSelf())
            {
                element.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
                element.Name = element.Name.LocalName;
            }

            foreach (var position in body.Elements().Elements("position"))
            {
                position.SetAttributeValue("x", (float)position.Attribute("x") * scalingX);
                position.SetAttributeValue("y", (float)position.Attribute("y") * scalingY);
            }

            return new GraphicData(body);
        }

        public void Export(IGraphicDataAccess data, XmlWriter writer, string plcOpenNamespace)
        {
            body(((GraphicData)data).Language, data.GraphicObjects, plcOpenNamespace).WriteTo(writer);
        }

        private static XElement body(string language, IEnumerable<IGraphicObject> graphicObjects, XNamespace ns)
        {
            var written = graphicObjects.OfType<GraphicObject>().Where(o => o.Parent == null).ToList();
            var ids = new HashSet<string>(written.Select(o => o.LocalId.ToString()));
            var result = new XElement(language, written.Select(o => new XElement(o.Element)));
            result.Descendants("connection").Where(c => !ids.Contains((string)c.Attribute("refLocalId"))).Remove();
            foreach (var element in result.DescendantsAndSelf())
            {
                element.Name = ns + element.Name.LocalName;
            }

            return result;
        }
    }
}
