using System;
using System.Collections.Generic;

namespace Syritia.Compiler.Model.NetworkGraph
{
    /// <summary>
    /// The kinds of vertices; a value with two names is the same kind.
    /// </summary>
    public enum VertexType
    {
        Assignment,
        Dummy = Assignment,
        Function,
        Instance,
        Call = Instance,
        Label
    }

    /// <summary>
    /// A statement transformed into a graph of vertices joined by edges.
    /// </summary>
    [Serializable]
    public class Network : Statement
    {
        public Network()
            : base(StatementKind.Network)
        {
            this.Vertices = new List<Vertex>();
        }

        public IList<Vertex> Vertices { get; private set; }
    }

    /// <summary>
    /// A function, function block instance call, assignment or label of a network. Name is the
    /// function, type or label name; InstanceName the instance of a call.
    /// </summary>
    [Serializable]
    public class Vertex : CompilerProjectNode
    {
        public Vertex(VertexType type)
            : this(null, type)
        {
        }

        public Vertex(string name, VertexType type)
        {
            this.Name = name;
            this.Type = type;
            this.Predecessors = new List<Edge>();
            this.Successors = new List<Edge>();
        }

        public VertexType Type { get; private set; }

        public string InstanceName { get; set; }

        /// <summary>
        /// The input edges in parameter order.
        /// </summary>
        public IList<Edge> Predecessors { get; private set; }

        /// <summary>
        /// The output edges in parameter order.
        /// </summary>
        public IList<Edge> Successors { get; private set; }
    }

    /// <summary>
    /// An input or output of a vertex and the links it carries.
    /// </summary>
    [Serializable]
    public class Edge : CompilerProjectNode
    {
        public Edge()
        {
            this.Links = new List<Link>();
        }

        public Edge(Link[] links)
        {
            this.Links = new List<Link>(links);
        }

        public IList<Link> Links { get; private set; }
    }
}
