/*
 * Reads a block element into a block whose pins come in the order inputs, in-outs, outputs. Each
 * pin's order is the number of pins read before it, so orders run on across the groups: two
 * inputs, one in-out and one output get 0, 1, 2 and 3. The pins are also the block's parts, which
 * gives them ids and connections in the graphic data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Syritia.Graphic
{
    /// <summary>
    /// A block element: a function block instance, or a function call when it has no instance
    /// name. Its pins are read from inputVariables, inOutVariables and outputVariables.
    /// </summary>
    public class GraphicFunctionBlock : GraphicObject, IGraphicFunctionBlock
    {
        private readonly List<GraphicParameter> parameters = new List<GraphicParameter>();

        public GraphicFunctionBlock(XElement element)
            : base(element)
        {
            this.TypeName = (string)element.Attribute("typeName");
            this.InstanceName = (string)element.Attribute("instanceName");
            // The shown text is the instance name, else the type name.
            this.Text = this.InstanceName ?? this.TypeName;
            this.read(element, "inputVariables", IOType.Input);
            this.read(element, "inOutVariables", IOType.InOut);
            this.read(element, "outputVariables", IOType.Output);
        }

        public string TypeName { get; private set; }

        public string InstanceName { get; private set; }

        public BlockType BlockType
        {
            // An empty instance name counts as a function, just as a missing one does.
            get { return string.IsNullOrEmpty(this.InstanceName) ? BlockType.Function : BlockType.FunctionBlock; }
        }

        public IEnumerable<IGraphicParameter> Parameters
        {
            get { return this.parameters; }
        }

        internal override IEnumerable<GraphicObject> Parts
        {
            get { return this.parameters; }
        }

        private void read(XElement element, string group, IOType ioType)
        {
            // A missing group element gives no pins.
            foreach (var variable in element.Elements(group).Elements("variable"))
            {
                this.parameters.Add(new GraphicParameter(this, variable, ioType, this.parameters.Count));
            }
        }
    }
}
