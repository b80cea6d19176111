using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syritia.Components;
using Syritia.Graphic;

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// Compares the graphic models (GraphicData) of two worksheets. The tree is the body, its
    /// objects by local id and kind, and below each object the connections that lead into it. An
    /// object with another text is renamed (variables, contacts, coils) or updated, one at another
    /// place (except a comment) moved. Entries hold the object ids, "12" or "in#out" for a
    /// connection, on the side(s) where the object exists.
    /// </summary>
    public class GraphicComparer : SyritiaComponent, IProjectComparer
    {
        private static readonly Dictionary<string, string> kindKeys = new Dictionary<string, string>
        {
            { "inVariable", "GraphicVariable" }, { "outVariable", "GraphicVariable" }, { "inOutVariable", "GraphicVariable" },
            { "comment", "GraphicComment" }, { "label", "GraphicLabel" }, { "jump", "GraphicJump" }, { "return", "GraphicReturn" },
            { "leftPowerRail", "GraphicPowerRail" }, { "rightPowerRail", "GraphicPowerRail" }, { "contact", "Contact" }, { "coil", "Coil" }
        };

        public EditScript Compare(object source, object reference)
        {
            var sourceData = (GraphicData)source;
            var referenceData = (GraphicData)reference;
            var root = new EditScript { Type = "." + referenceData.Language.ToLowerInvariant() };
            var computer = this.GetService<ICompareManagerService>().CreateTreeDifferenceComputer(new GraphicNodeAccessor(sourceData, referenceData));
            computer.Compute(sourceData, referenceData, new ScriptBuilder(root, computer.Accessor, this.ComponentFramework));
            root.EditType = root.Count == 0 ? EditType.None : EditType.Update;
            return root;
        }

        /// <summary>
        /// What an object shows: a block's instance and type, else its text, else its id.
        /// </summary>
        private static string describe(object node)
        {
            var connection = node as IGraphicConnection;
            if (connection != null)
            {
                return describe(connection.OutObject) + " -> " + describe(connection.InObject);
            }

            var obj = (GraphicObject)node;
            if (obj.Parent != null)
            {
                var owner = (GraphicObject)obj.Parent;
                return (owner.Text ?? describe(owner)) + (obj.Text == null ? string.Empty : "." + obj.Text);
            }

            var block = obj as IGraphicFunctionBlock;
            if (block != null)
            {
                return block.BlockType == BlockType.Function ? block.TypeName : block.InstanceName + " : " + block.TypeName;
            }

            return obj.Text ?? obj.LocalId.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The code relevant settings besides text and place: execution order, negation, edge and
        /// storage of contacts and pins, the pins of a block.
        /// </summary>
        private static string details(GraphicObject obj)
        {
            var contact = obj as IGraphicContact;
            var block = obj as IGraphicFunctionBlock;
            var settings = contact != null ? new object[] { contact.Negated, contact.Edge, contact.StorageModifier }
                : block != null ? block.Parameters.Select(p => (object)string.Join(" ", ((GraphicObject)p).Text, p.IOType, p.Negated, p.Edge, p.StorageModifier)).ToArray()
                : new object[0];
            return obj.ExecutionOrderId + "|" + string.Join("|", settings);
        }

        /// <summary>
        /// The pin or link name of a connection's end, empty for an end at an object itself.
        /// </summary>
        private static string pin(IGraphicObject end)
        {
            return end.Parent == null ? string.Empty : ((GraphicObject)end).Text;
        }

        private static bool isMoved(GraphicObject source, GraphicObject reference)
        {
            return !(source is IGraphicComment) && (source.XPosition != reference.XPosition || source.YPosition != reference.YPosition);
        }

        private class ConnectionDescriptor : GraphicalObjectDescriptor
        {
            public ConnectionDescriptor(IGraphicConnection connection)
                : base(connection)
            {
            }
        }

        private class GraphicNodeAccessor : ITreeNodeAccessor<object>
        {
            private readonly ILookup<IGraphicObject, IGraphicConnection> incoming;

            public GraphicNodeAccessor(GraphicData source, GraphicData reference)
            {
                this.incoming = source.GraphicConnections.Concat(reference.GraphicConnections).ToLookup(c => c.InObject.Parent ?? c.InObject);
            }

            /// <summary>
            /// An object's local id; for a connection its pin and the output it comes from, e.g.
            /// "IN &lt;- 1." (pin IN from object 1) or " &lt;- 2.Q", the same while both ends
            /// keep their ids and pins.
            /// </summary>
            public string AccessName(object node)
            {
                var connection = node as IGraphicConnection;
                var obj = node as IGraphicObject;
                return connection != null ? pin(connection.InObject) + " <- " + (connection.OutObject.Parent ?? connection.OutObject).LocalId + "." + pin(connection.OutObject)
                    : obj != null ? obj.LocalId.ToString(CultureInfo.InvariantCulture)
                    : string.Empty;
            }

            public IEnumerable<object> AccessChildren(object node)
            {
                var data = node as IGraphicDataAccess;
                var obj = node as IGraphicObject;
                return data != null ? data.GraphicObjects.Where(o => o.Parent == null)
                    : obj != null ? this.incoming[obj].Cast<object>()
                    : Enumerable.Empty<object>();
            }

            public string AccessType(object node)
            {
                var obj = node as GraphicObject;
                return obj != null ? obj.Kind : node is IGraphicConnection ? "Connection" : "Body";
            }

            /// <summary>
            /// Two objects are alike when text, settings and place are; connections and bodies
            /// have no content of their own.
            /// </summary>
            public Similarity CalculateSimilarity(object source, object reference, Func<float> childMatchRate)
            {
                var sourceObject = source as GraphicObject;
                var referenceObject = reference as GraphicObject;
                bool equal = sourceObject == null || (describe(sourceObject) == describe(referenceObject) && details(sourceObject) == details(referenceObject) && !isMoved(sourceObject, referenceObject));
                return new Similarity(equal ? 1f : 0f, childMatchRate);
            }

            /// <summary>
            /// An object is known by its local id: one with another id is another object.
            /// </summary>
            public bool VerifySimilarity(Similarity similarity)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds one entry to the root for each edit, described with the resource texts.
        /// </summary>
        private class ScriptBuilder : IComputationCallback<object>
        {
            private readonly EditScript root;

            private readonly ITreeNodeAccessor<object> accessor;

            private readonly ISyritiaComponentFramework framework;

            public ScriptBuilder(EditScript root, ITreeNodeAccessor<object> accessor, ISyritiaComponentFramework framework)
            {
                this.root = root;
                this.accessor = accessor;
                this.framework = framework;
            }

            public void OnDeleteNode(object node)
            {
                this.add(EditType.Delete, node, null, "Deleting {0} '{1}'", this.kind(node), describe(node));
            }

            public void OnRenameNode(object source, object reference)
            {
                this.add(EditType.Rename, source, reference, "Renaming {0} from '{1}' to '{2}'", this.kind(source), describe(source), describe(reference));
            }

            public void OnInsertNode(object source, object parent, int position)
            {
                this.add(EditType.Insert, null, source, "Inserting {0}", this.kind(source) + " '" + describe(source) + "'");
            }

            public void OnMoveNode(object source, object fromParent, object toParent, int position)
            {
                var reference = this.accessor.AccessChildren(toParent).ElementAt(position);
                this.add(EditType.Move, source, reference, "Moving {0}", this.kind(source) + " '" + describe(reference) + "'");
            }

            /// <summary>
            /// The order of the elements in the file is not code relevant.
            /// </summary>
            public void OnAlignNode(object source, object parent, int fromPosition, int toPosition)
            {
            }

            public void OnUpdateNode(object source, object reference)
            {
                var sourceObject = (GraphicObject)source;
                var referenceObject = (GraphicObject)reference;
                if (describe(source) != describe(reference))
                {
                    bool variable = sourceObject.Kind.EndsWith("Variable", StringComparison.Ordinal) || sourceObject is IGraphicContact;
                    this.add(variable ? EditType.Rename : EditType.Update, source, reference, variable ? "Renaming {0} from '{1}' to '{2}'" : "Updating {0} '{1}' with '{2}'", this.kind(source), describe(source), describe(reference));
                }

                if (details(sourceObject) != details(referenceObject))
                {
                    this.add(EditType.Update, source, reference, "Updating {0} '{1}'", this.kind(source), describe(reference));
                }

                if (isMoved(sourceObject, referenceObject))
                {
                    this.add(EditType.Move, source, reference, "Moving {0}", this.kind(source) + " '" + describe(reference) + "'");
                }
            }

            private void add(EditType editType, object source, object reference, string format, params object[] args)
            {
                this.root.Add(new EditScript
                {
                    EditType = editType,
                    Type = this.root.Type,
                    Description = string.Format(CultureInfo.CurrentCulture, this.framework.Localize(format), args),
                    Location = new EditLocation(id(source), id(reference))
                });
            }

            private static Uri id(object node)
            {
                var connection = node as IGraphicConnection;
                return node == null ? null : new Uri(connection != null ? new ConnectionDescriptor(connection).ObjectIdentifier : ((IGraphicObject)node).LocalId.ToString(CultureInfo.InvariantCulture), UriKind.Relative);
            }

            private string kind(object node)
            {
                var block = node as IGraphicFunctionBlock;
                var obj = node as GraphicObject;
                string key = block != null ? block.BlockType.ToString() : obj == null ? "Connection" : kindKeys[obj.Kind];
                return this.framework.Localize(key);
            }
        }
    }
}
