/*
 * Compares two solutions by passing the first content node of each to a tree difference computer
 * from the compare manager service, and builds an edit script from the edits that computer
 * reports. ContentNodeAccessor gives the computer each node's name, children and type. It treats
 * two nodes as equal in content only when both have no stream, or both streams hold the same
 * bytes. ScriptBuilder takes each reported edit as a callback and adds an entry with a localized
 * description and the URIs of the nodes involved. The root's edit type is set only after the
 * computation, from whether any entry was added.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Syritia.Components;
using Syritia.Project;

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// Compares the content trees of two solutions (ISolution), from their project nodes. Nodes
    /// match by name and node type; a node whose stream differs is updated. Every edit is one
    /// entry of the root, so a changed code worksheet is a top-level Update entry.
    /// </summary>
    public class SolutionComparer : SyritiaComponent, IProjectComparer
    {
        private const string ScriptType = "solution";

        public EditScript Compare(object source, object reference)
        {
            // Only the first node of each solution's content is taken as its project and compared.
            var sourceProject = ((ISolution)source).Content.Nodes[0];
            var referenceProject = ((ISolution)reference).Content.Nodes[0];
            var root = new EditScript
            {
                Type = ScriptType,
                Location = new EditLocation(sourceProject.CreateUri(), referenceProject.CreateUri())
            };

            // A new accessor and builder are made on every call, so the builder writes only into
            // this call's root.
            var computer = this.GetService<ICompareManagerService>().CreateTreeDifferenceComputer(new ContentNodeAccessor());
            computer.Compute(sourceProject, referenceProject, new ScriptBuilder(root, this.ComponentFramework));
            // This must come after Compute, because the entries exist only once every callback has
            // run. No entries gives None, and any entry gives Update.
            root.EditType = root.Count == 0 ? EditType.None : EditType.Update;
            return root;
        }

        /// <summary>
        /// The bytes of the node's stream, or null when the node has no file (folders and POUs are
        /// directories).
        /// </summary>
        private static byte[] readContent(ContentNode node)
        {
            // Opening or copying can fail for nodes without a file. IO and access errors both
            // become null, so such nodes count as having no content.
            try
            {
                using (var stream = node.OpenRead())
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }

        private class ContentNodeAccessor : ITreeNodeAccessor<ContentNode>
        {
            public string AccessName(ContentNode node)
            {
                return node.Name;
            }

            public IEnumerable<ContentNode> AccessChildren(ContentNode node)
            {
                return node.Nodes;
            }

            public string AccessType(ContentNode node)
            {
                return node.NodeType;
            }

            public Similarity CalculateSimilarity(ContentNode source, ContentNode reference, Func<float> childMatchRate)
            {
                var sourceContent = readContent(source);
                var referenceContent = readContent(reference);
                // Two nodes without a stream are equal, and a stream on one side only counts as
                // different. For example, two folders give 1, while a folder and a file give 0.
                bool equal = sourceContent == null ? referenceContent == null : referenceContent != null && sourceContent.SequenceEqual(referenceContent);
                // Content here is always 1 or 0. childMatchRate is passed on unevaluated and runs
                // only when Children is first read.
                return new Similarity(equal ? 1f : 0f, childMatchRate);
            }

            /// <summary>
            /// A renamed node keeps its content and at least half of what lies below it.
            /// </summary>
            public bool VerifySimilarity(Similarity similarity)
            {
                // Because && stops early, Children is computed only when Content is exactly 1, so
                // a node whose bytes changed is never accepted as a rename. For example, 2
                // descendants on each side with 1 matching pair gives 2*1/4 = 0.5, which is
                // accepted.
                return similarity.Content == 1f && similarity.Children >= 0.5f;
            }
        }

        /// <summary>
        /// Adds one entry to the root for each edit, described with the resource texts.
        /// </summary>
        private class ScriptBuilder : IComputationCallback<ContentNode>
        {
            private readonly EditScript root;

            private readonly ISyritiaComponentFramework framework;

            public ScriptBuilder(EditScript root, ISyritiaComponentFramework framework)
            {
                this.root = root;
                this.framework = framework;
            }

            public void OnDeleteNode(ContentNode node)
            {
                this.add(EditType.Delete, node, null, "Deleting {0} '{1}'", this.kind(node), node.DisplayName);
            }

            public void OnRenameNode(ContentNode source, ContentNode reference)
            {
                this.add(EditType.Rename, source, reference, "Renaming {0} from '{1}' to '{2}'", this.kind(source), source.DisplayName, reference.DisplayName);
            }

            public void OnInsertNode(ContentNode source, ContentNode parent, int position)
            {
                this.add(EditType.Insert, null, source, "Inserting {0} '{1}' to {2} '{3}'", this.kind(source), source.DisplayName, this.kind(parent), parent.DisplayName);
            }

            public void OnMoveNode(ContentNode source, ContentNode fromParent, ContentNode toParent, int position)
            {
                // The reference-side node is the child of the reference parent at the given index.
                // The description shows the position one-based, so index 0 appears as '1'.
                this.add(EditType.Move, source, toParent.Nodes[position], "Moving {0} '{1}' from {2} '{3}' to {4} '{5}' : position '{6}'", this.kind(source), source.DisplayName, this.kind(fromParent), fromParent.DisplayName, this.kind(toParent), toParent.DisplayName, position + 1);
            }

            public void OnAlignNode(ContentNode source, ContentNode parent, int fromPosition, int toPosition)
            {
                // As with a move, the reference-side node is the reference parent's child at
                // toPosition. Both positions are shown one-based.
                this.add(EditType.Align, source, parent.Nodes[toPosition], "Moving {0} '{1}' within {2} '{3}' : position '{4}' to '{5}'", this.kind(source), source.DisplayName, this.kind(parent), parent.DisplayName, fromPosition + 1, toPosition + 1);
            }

            public void OnUpdateNode(ContentNode source, ContentNode reference)
            {
                this.add(EditType.Update, source, reference, "Updating {0} '{1}'", this.kind(source), source.DisplayName);
            }

            private void add(EditType editType, ContentNode source, ContentNode reference, string format, params object[] args)
            {
                // Every edit is added directly to the root, whatever its depth in the tree. The
                // format is localized first and then filled in the current culture. A delete has
                // no reference URI and an insert has no source URI.
                this.root.Add(new EditScript
                {
                    EditType = editType,
                    Type = ScriptType,
                    Description = string.Format(CultureInfo.CurrentCulture, this.framework.Localize(format), args),
                    Location = new EditLocation(source == null ? null : source.CreateUri(), reference == null ? null : reference.CreateUri())
                });
            }

            /// <summary>
            /// The localized node kind: the node type, or the POU kind for a function or function
            /// block.
            /// </summary>
            private string kind(ContentNode node)
            {
                var pouKind = node.GetUserDataValue("Kind") as string;
                // Only a ProgramOrganizationUnit whose "Kind" user data is Function or
                // FunctionBlock takes that kind. Any other node, including a POU of another kind,
                // uses its localized node type.
                bool isFunction = node.NodeType == "ProgramOrganizationUnit" && (pouKind == "FunctionBlock" || pouKind == "Function");
                return this.framework.Localize(isFunction ? pouKind : node.NodeType);
            }
        }
    }
}
