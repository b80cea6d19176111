namespace Syritia.SafetyParserImpl
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Syritia.Components;
    using Syritia.Compiler.Model;
    using Syritia.Compiler.Model.NetworkGraph;
    using Syritia.SafetyParserImpl.GraphicalData;

    /// <summary>
    /// The links of a vertex's edges turned into graphical objects
    /// </summary>
    internal partial class GraphicalDataFile
    {
        /// <summary>
        /// Turns the links on the input edges of a vertex into the objects that feed it, in edge
        /// order: variables and constants become texts, a direct connection the output of the
        /// vertex it comes from, "instance.output" the output of that function block.
        /// </summary>
        /// <param name="edges">Input edges of the vertex</param>
        /// <param name="index">Current index of the objects</param>
        /// <param name="startObjectList">The objects feeding the vertex</param>
        /// <param name="fatal">True if an error has been logged</param>
        /// <returns>True if success; every false return has logged its error and set fatal</returns>
        private bool ParsePredecessor(IList<Edge> edges, ref uint index, out ICollection<GraphicalObject> startObjectList, out bool fatal)
        {
            startObjectList = new List<GraphicalObject>();
            fatal = false;
            foreach (var link in edges.SelectMany(edge => edge.Links))
            {
                GraphicalObject start = null;
                var variable = link as StructuredVariableLink;
                var instanceName = variable == null ? null : LinkText(variable.Instance);
                var pin = this.GetPin(variable, instanceName);
                if (link.Kind == LinkKind.Constant)
                {
                    start = this.AddText(ref index, TextType.Variable, ConnectionType.Right, ((ConstantLink)link).Value, link);
                }
                else if (link.Kind == LinkKind.DirectConnection)
                {
                    var edge = ((DirectConnectionLink)link).Edge;
                    start = (from pair in this.nodeList
                             let position = ((Vertex)pair.Key).Successors.IndexOf(edge)
                             where position >= 0
                             select pair.Value.SuccessorList[position]).FirstOrDefault();
                }
                else if (pin == null && link.Kind == LinkKind.Variable)
                {
                    start = this.AddText(ref index, this.IsLoop(link) ? TextType.LoopVariable : TextType.Variable, ConnectionType.Right, LinkText(link), link);
                }
                else if (pin != null && pin.Kind == VariableKind.Output)
                {
                    var block = this.functionBlockList.LastOrDefault(fb => fb.InstanceName == instanceName);
                    if (block != null)
                    {
                        start = block.GetSuccessor(pin.Name);
                    }
                    else
                    {
                        start = this.AddText(ref index, TextType.Variable, ConnectionType.Right, LinkText(link), link);
                        this.Record(this.fbPredecessorList, instanceName, variable.FieldName, start);
                    }
                }
                else if (pin != null)
                {
                    this.messageLog.Message(string.Format(CultureInfo.CurrentCulture, Properties.Resources.IDS_ERROR_READING_FROM_FB_INPUT, LinkText(link)), link.SourceLabel.Uri, MessageSeverity.Error);
                    fatal = true;
                    return false;
                }

                if (start == null)
                {
                    this.messageLog.Message(Properties.Resources.IDS_ERROR_INVALID_EXPRESSION, link.SourceLabel.Uri, MessageSeverity.Error);
                    fatal = true;
                    return false;
                }

                startObjectList.Add(start);
            }

            return true;
        }

        /// <summary>
        /// Turns the links on the output edges of a vertex into the objects it feeds: variables,
        /// jumps and returns become texts. The last start is recorded as what feeds "instance.input"
        /// at the call of that instance; a direct connection is made by the vertex it leads to.
        /// </summary>
        /// <param name="edges">Output edges of the vertex</param>
        /// <param name="startObjectList">The objects the vertex puts out</param>
        /// <param name="index">Current index of the objects</param>
        /// <param name="endObjectList">The objects fed by the vertex</param>
        /// <param name="fatal">True if an error has been logged</param>
        /// <returns>True if success; every false return has logged its error and set fatal</returns>
        private bool ParseSuccessor(IList<Edge> edges, ICollection<GraphicalObject> startObjectList, ref uint index, out ICollection<GraphicalObject> endObjectList, out bool fatal)
        {
            endObjectList = new List<GraphicalObject>();
            fatal = false;
            foreach (var link in edges.SelectMany(edge => edge.Links))
            {
                var variable = link as StructuredVariableLink;
                var instanceName = variable == null ? null : LinkText(variable.Instance);
                var pin = this.GetPin(variable, instanceName);
                if (link.Kind == LinkKind.Jump)
                {
                    endObjectList.Add(this.AddText(ref index, this.IsLoop(link) ? TextType.LoopJump : TextType.Jump, ConnectionType.Left, LinkText(link), link));
                }
                else if (link.Kind == LinkKind.Return)
                {
                    endObjectList.Add(this.AddText(ref index, TextType.Return, ConnectionType.Left, "RETURN", link));
                }
                else if (link.Kind == LinkKind.Variable && pin == null)
                {
                    endObjectList.Add(this.AddText(ref index, this.IsLoop(link) ? TextType.LoopVariable : TextType.Variable, ConnectionType.Left, LinkText(link), link));
                }
                else if (pin != null && pin.Kind == VariableKind.Input)
                {
                    var start = startObjectList.LastOrDefault();
                    if (start != null)
                    {
                        this.Record(this.fbSuccessorList, instanceName, variable.FieldName, start);
                    }
                }
                else if (pin != null)
                {
                    this.messageLog.Message(string.Format(CultureInfo.CurrentCulture, Properties.Resources.IDS_ERROR_WRITING_TO_FB_OUTPUT, LinkText(link)), link.SourceLabel.Uri, MessageSeverity.Error);
                    fatal = true;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The text of a link: a variable's name, "instance.field", or a jump's label after its
        /// last '/'.
        /// </summary>
        private static string LinkText(Link link)
        {
            var structured = link as StructuredVariableLink;
            var text = structured != null ? LinkText(structured.Instance) + "." + structured.FieldName : link.Name;
            return link.Kind == LinkKind.Jump ? text.Substring(text.LastIndexOf('/') + 1) : text;
        }

        private bool IsLoop(Link link)
        {
            return link.GetUserDataValue(Constants.UsageKey) as string == Constants.LoopUsage;
        }

        private TextObject AddText(ref uint index, TextType type, ConnectionType connection, string text, Link link)
        {
            var textObject = new TextObject(ref index, type, connection, text, this.connectionList, link.SourceLabel);
            this.textList.Add(textObject);
            return textObject;
        }

        /// <summary>
        /// The declared input or output of "instance.pin", or null when the instance is no
        /// function block of the worksheet.
        /// </summary>
        private Variable GetPin(StructuredVariableLink link, string instanceName)
        {
            var instance = link == null ? null : this.variableList[instanceName];
            ProgramOrganizationUnit pou;
            return instance == null || !this.pouList.TryGetValue(instance.DataType, out pou) ? null
                : pou.VariableWorksheets.SelectMany(worksheet => worksheet.Variables).FirstOrDefault(pin => pin.Name == link.FieldName);
        }

        /// <summary>
        /// Records the object at "instance.pin" for the call of the instance.
        /// </summary>
        private void Record(IDictionary<string, IDictionary<string, GraphicalObject>> list, string instanceName, string fieldName, GraphicalObject graphicalObject)
        {
            if (!list.ContainsKey(instanceName))
            {
                list.Add(instanceName, new Dictionary<string, GraphicalObject>());
            }

            list[instanceName][fieldName] = graphicalObject;
        }
    }
}
