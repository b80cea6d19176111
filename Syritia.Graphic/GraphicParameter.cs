/*
 * A pin takes its block's position and execution order through the part constructor, with the kind
 * "variable" and its formal parameter as text, and reads its modifiers from the variable element.
 */
using System.Xml.Linq;

namespace Syritia.Graphic
{
    /// <summary>
    /// A pin of a block, read from its variable element; Text is the formal parameter.
    /// </summary>
    public class GraphicParameter : GraphicObject, IGraphicParameter
    {
        public GraphicParameter(GraphicFunctionBlock block, XElement variable, IOType ioType, int order)
            : base(block, variable, "variable", (string)variable.Attribute("formalParameter"), order)
        {
            this.FunctionBlock = block;
            this.IOType = ioType;
            this.Negated = (bool?)variable.Attribute("negated") ?? false;
            this.Edge = ReadEdge(variable);
            this.StorageModifier = ReadStorage(variable);
            // A missing hidden attribute leaves the name visible.
            this.NameVisible = !((bool?)variable.Attribute("hidden") ?? false);
        }

        /// <summary>
        /// The running index across all the block's pin groups, not the place within one group.
        /// </summary>
        public int Order
        {
            get { return this.Index; }
        }

        public bool Negated { get; private set; }

        public Edge Edge { get; private set; }

        public StorageModifier StorageModifier { get; private set; }

        public IOType IOType { get; private set; }

        public IGraphicFunctionBlock FunctionBlock { get; private set; }

        public bool NameVisible { get; private set; }
    }
}
