/*
 * Builds the object graph of one body, all in the constructor and in this order. Each known child
 * element becomes an object, and blocks and rails add their pins and links as parts with fresh
 * ids. Each connection element inside a connection point then links the object it names to the one
 * that holds it. Last, objects joined by connections get a shared network number; the order
 * matters because connections attach to parts and numbering follows connections.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Syritia.Graphic
{
    /// <summary>
    /// The objects and connections of a graphic body (an FBD or LD element of PLCopen XML without
    /// namespace). Elements of other kinds are left out.
    /// </summary>
    public class GraphicData : IGraphicDataAccess
    {
        private readonly List<GraphicObject> objects = new List<GraphicObject>();

        private readonly List<GraphicConnection> connections = new List<GraphicConnection>();

        internal GraphicData(XElement body)
        {
            this.Language = body.Name.LocalName;
            // Unknown elements give null from create and are dropped here.
            var bodyObjects = body.Elements().Select(create).Where(o => o != null).ToList();
            // Only body objects are keyed, so a refLocalId is looked up among them; duplicate
            // localIds make ToDictionary throw.
            var byId = bodyObjects.ToDictionary(o => o.LocalId);
            // An empty body gives 0, so parts then start at 1; with ids up to 5, a block's three
            // pins get 6, 7 and 8.
            int nextId = byId.Keys.DefaultIfEmpty().Max() + 1;
            foreach (var obj in bodyObjects)
            {
                // Each part follows its parent in the object list.
                this.objects.Add(obj);
                foreach (var part in obj.Parts)
                {
                    part.LocalId = nextId++;
                    this.objects.Add(part);
                }
            }

            // A rail's own element holds its links' connection points; reading the rail too would
            // give its first link's connections twice, so only the links are read.
            foreach (var target in this.objects.Where(o => !(o is IGraphicPowerRail)))
            {
                // A right rail's link is itself a connectionPointIn element; a pin's or other
                // object's connection point is a child of its element.
                var point = target.Element.Name == "connectionPointIn" ? target.Element : target.Element.Element("connectionPointIn");
                foreach (var connection in point == null ? Enumerable.Empty<XElement>() : point.Elements("connection"))
                {
                    GraphicObject source;
                    // A reference to an id that no body object has is skipped.
                    if (byId.TryGetValue((int)connection.Attribute("refLocalId"), out source))
                    {
                        this.connections.Add(new GraphicConnection(target, resolve(source, (string)connection.Attribute("formalParameter"))));
                    }
                }
            }

            // Numbering goes in body order: with A joined to B and then C alone, A and B get 1 and
            // C gets 2.
            int network = 0;
            foreach (var obj in bodyObjects.Where(o => o.NetworkNumber == 0))
            {
                number(obj, ++network);
            }
        }

        /// <summary>
        /// The name of the body element, "FBD" or "LD".
        /// </summary>
        public string Language { get; private set; }

        public IEnumerable<IGraphicObject> GraphicObjects
        {
            get { return this.objects; }
        }

        public IEnumerable<IGraphicConnection> GraphicConnections
        {
            get { return this.connections; }
        }

        private static GraphicObject create(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "block":
                    return new GraphicFunctionBlock(element);
                case "comment":
                    return new GraphicComment(element);
                case "contact":
                case "coil":
                    return new GraphicContact(element);
                case "leftPowerRail":
                case "rightPowerRail":
                    return new GraphicPowerRail(element);
                case "inVariable":
                case "outVariable":
                case "inOutVariable":
                case "label":
                case "jump":
                case "return":
                    return new GraphicObject(element);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The output a connection names: the block's output pin or the rail's link of that formal
        /// parameter, else the first one, else the object itself.
        /// </summary>
        private static GraphicObject resolve(GraphicObject source, string formalParameter)
        {
            // Input pins are never connection sources; output and in-out pins count, and so does
            // every rail link, since links are no parameters.
            var outputs = source.Parts.Where(p => !(p is IGraphicParameter) || ((IGraphicParameter)p).IOType != IOType.Input).ToList();
            return outputs.FirstOrDefault(p => p.Text == formalParameter) ?? outputs.FirstOrDefault() ?? source;
        }

        /// <summary>
        /// Gives the object, its parts and every object connected to them the network number.
        /// </summary>
        private static void number(GraphicObject obj, int network)
        {
            // Parts share their parent's number, and a neighbour that is a part is followed
            // through its parent, so the whole block joins the network.
            var members = new[] { obj }.Concat(obj.Parts).ToList();
            members.ForEach(m => m.NetworkNumber = network);
            var neighbours = members.SelectMany(m => m.Predecessors.Concat(m.Successors)).Select(n => (GraphicObject)(n.Parent ?? n));
            foreach (var neighbour in neighbours)
            {
                if (neighbour.NetworkNumber == 0)
                {
                    number(neighbour, network);
                }
            }
        }
    }
}
