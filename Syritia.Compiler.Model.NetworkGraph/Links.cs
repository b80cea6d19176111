using System;

namespace Syritia.Compiler.Model.NetworkGraph
{
    public enum LinkKind
    {
        Constant,
        Variable,
        Jump,
        Return,
        DirectConnection
    }

    /// <summary>
    /// What an edge connects to: a constant, a variable, a jump, a return or another vertex.
    /// </summary>
    [Serializable]
    public abstract class Link : CompilerProjectNode
    {
        protected Link(LinkKind kind)
        {
            this.Kind = kind;
        }

        public LinkKind Kind { get; private set; }
    }

    [Serializable]
    public class ConstantLink : Link
    {
        public ConstantLink(string value)
            : base(LinkKind.Constant)
        {
            this.Value = value;
        }

        public string Value { get; private set; }
    }

    [Serializable]
    public abstract class VariableLink : Link
    {
        protected VariableLink()
            : base(LinkKind.Variable)
        {
        }
    }

    [Serializable]
    public class SimpleVariableLink : VariableLink
    {
        public SimpleVariableLink(string name)
        {
            this.Name = name;
        }
    }

    /// <summary>
    /// "instance.field", e.g. a pin of a function block instance.
    /// </summary>
    [Serializable]
    public class StructuredVariableLink : VariableLink
    {
        public StructuredVariableLink()
        {
        }

        public StructuredVariableLink(string fieldName, VariableLink instance)
        {
            this.FieldName = fieldName;
            this.Instance = instance;
        }

        public string FieldName { get; set; }

        public VariableLink Instance { get; set; }
    }

    /// <summary>
    /// A jump to the label Name, taken when the input is TRUE, or FALSE when negated.
    /// </summary>
    [Serializable]
    public class JumpLink : Link
    {
        public JumpLink(string labelName)
            : this(labelName, false)
        {
        }

        public JumpLink(string labelName, bool isNegated)
            : base(LinkKind.Jump)
        {
            this.Name = labelName;
            this.IsNegated = isNegated;
        }

        public bool IsNegated { get; private set; }
    }

    [Serializable]
    public class ReturnLink : Link
    {
        public ReturnLink()
            : base(LinkKind.Return)
        {
        }
    }

    /// <summary>
    /// A connection to the edge of another vertex of the same network.
    /// </summary>
    [Serializable]
    public class DirectConnectionLink : Link
    {
        public DirectConnectionLink()
            : this(null)
        {
        }

        public DirectConnectionLink(Edge edge)
            : base(LinkKind.DirectConnection)
        {
            this.Edge = edge;
        }

        public Edge Edge { get; set; }
    }
}
