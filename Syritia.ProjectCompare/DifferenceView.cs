/*
 * Shows an edit script as a tree view whose nodes carry the entries in their Tag, and reports
 * selections the user makes. Publish either replaces the script or, for the same script instance,
 * reconciles the existing nodes through fill so expansion and selection survive. The
 * SelectedDifference setter finds a node by entry identity through findNode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// The differences window: the entries of the published edit script as a tree, one node per
    /// entry showing its description.
    /// </summary>
    public class DifferenceView : UserControl, IDifferenceView
    {
        private readonly TreeView treeView = new TreeView { Dock = DockStyle.Fill, HideSelection = false };

        private EditScript differences;

        /// <summary>
        /// True while the setter changes the selection, so treeView_AfterSelect raises
        /// SelectedDifferenceChanged only for selections the user makes.
        /// </summary>
        private bool selecting;

        public DifferenceView()
        {
            this.treeView.AfterSelect += this.treeView_AfterSelect;
            this.Controls.Add(this.treeView);
        }

        public event EventHandler SelectedDifferenceChanged;

        public event EventHandler DifferencesChanged;

        public EditScript Differences
        {
            get { return this.differences; }
        }

        public EditScript SelectedDifference
        {
            get
            {
                return this.treeView.SelectedNode == null ? null : (EditScript)this.treeView.SelectedNode.Tag;
            }

            set
            {
                this.selecting = true;
                try
                {
                    // An entry with no node clears the selection; the finally resets the flag even
                    // if selecting throws.
                    this.treeView.SelectedNode = value == null ? null : findNode(this.treeView.Nodes, value);
                }
                finally
                {
                    this.selecting = false;
                }
            }
        }

        /// <summary>
        /// Shows the script's entries. Republishing the same script keeps the nodes of entries
        /// already shown, with their expansion and selection, and adds nodes for new entries.
        /// </summary>
        public void Publish(EditScript script, object sourceData, object refData)
        {
            // Suppresses repainting while nodes change; the finally ends the update even if fill
            // throws.
            this.treeView.BeginUpdate();
            try
            {
                // A different instance, null included, drops all nodes; a null script leaves the
                // tree empty, and DifferencesChanged is raised in every case.
                if (script != this.differences)
                {
                    this.treeView.Nodes.Clear();
                    this.differences = script;
                }

                if (script != null)
                {
                    fill(this.treeView.Nodes, script.Entries);
                }
            }
            finally
            {
                this.treeView.EndUpdate();
            }

            this.DifferencesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Makes the nodes match the entries, in order, keeping a node whose entry stays in place.
        /// </summary>
        private static void fill(TreeNodeCollection nodes, IEnumerable<EditScript> entries)
        {
            int index = 0;
            foreach (var entry in entries)
            {
                // Tags compare by reference. A mismatch inserts a fresh node rather than searching
                // further, so a removed middle entry costs the node after it: nodes [A,B,C] with
                // entries [A,C] become [A,C',B,C], then [A,C'] after trimming, losing C's
                // expansion.
                if (index == nodes.Count || nodes[index].Tag != entry)
                {
                    nodes.Insert(index, new TreeNode { Tag = entry });
                }

                var node = nodes[index];
                if (node.Text != entry.Description)
                {
                    node.Text = entry.Description;
                }

                fill(node.Nodes, entry.Entries);
                index++;
            }

            while (nodes.Count > index)
            {
                nodes.RemoveAt(index);
            }
        }

        private static TreeNode findNode(TreeNodeCollection nodes, EditScript script)
        {
            foreach (TreeNode node in nodes)
            {
                // Depth-first, parents before children; the first node tagged with the same
                // instance wins.
                var found = node.Tag == script ? node : findNode(node.Nodes, script);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!this.selecting)
            {
                this.SelectedDifferenceChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
