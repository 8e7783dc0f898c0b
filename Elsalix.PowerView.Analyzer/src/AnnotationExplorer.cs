/*
 * Shows a view snapshot as a tree and highlights what changed since the last snapshot.
 * ShowAnnotations builds a detached TreeNode tree from the snapshot's name, record id and every
 * view property's description hierarchy, and hands it to UpdateTreeview. UpdateTreeview moves the
 * work onto the UI thread, then clears the display, adds the tree, or merges it into the displayed
 * root. UpdateNode does the merge recursively: it rewrites changed texts, removes and appends
 * children, and colours nodes red when changed or added and black when unchanged.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.ComponentModel;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer
{
    public partial class AnnotationExplorer : BaseToolbar
    {
        public AnnotationExplorer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null snapshot clears the tree. Otherwise the root holds the "Record:" node first, then
        /// one subtree per property of each view, in view order.
        /// </summary>
        public void ShowAnnotations(ViewSnapshot vs)
        {
            if(vs == null)
            {
                UpdateTreeview(null);
                return;
            }

            TreeNode snapshot = new TreeNode( vs.Name );
            snapshot.Nodes.Add(new TreeNode("Record: " + vs.RecordId));
            foreach (var view in vs.Views)
            {
                foreach (var viewProp in view.Properties)
                {
                    AddRecursive(snapshot, viewProp.GetPropertyDescriptionNode());
                }
            }

            UpdateTreeview(snapshot);
        }

        /// <summary>
        /// Builds the node from the description text and recurses depth-first into every child
        /// description before attaching the finished subtree to propNode, so hierarchies of any
        /// depth are copied.
        /// </summary>
        private void AddRecursive(TreeNode propNode, IPropertyDescriptionNode propDescription)
        {
            TreeNode node = new TreeNode(propDescription.Description);
            List<IPropertyDescriptionNode> nodes = new List<IPropertyDescriptionNode>(propDescription.Nodes);
            if (nodes.Count > 0)
            {
                foreach (var childDescr in propDescription.Nodes)
                {
                    AddRecursive(node, childDescr);
                }
            }

            propNode.Nodes.Add(node);
        }

        private void UpdateTreeview(TreeNode snapshot)
        {
            // Callable from any thread: off the UI thread the same call is posted with BeginInvoke
            // and this call returns before the tree has changed.
            if (treeView.InvokeRequired)
            {
                treeView.BeginInvoke(new Action<TreeNode>(UpdateTreeview), snapshot);
                return;
            }

            treeView.SuspendLayout();

            if (snapshot == null)
            {
                treeView.Nodes.Clear();
            }
            else
            {
                // Only the first root is merged; the first snapshot shown is added as built, with
                // default colours.
                if (treeView.Nodes.Count > 0)
                {
                    UpdateNode(treeView.Nodes[0], snapshot);
                }
                else
                {
                    treeView.Nodes.Add(snapshot);
                }
            }

            treeView.ResumeLayout();
        }

        private void UpdateNode(TreeNode treeNode, TreeNode snapshot)
        {
            if (treeNode.Text != snapshot.Text)
            {
                treeNode.Text = snapshot.Text;
                NodeChanged(treeNode);
            }
            else
            {
                NodeUnchanged(treeNode);
            }

            // With equal child counts, children are paired by position only, so a reordered list
            // is rewritten in place and shown red.
            if (treeNode.Nodes.Count == snapshot.Nodes.Count)
            {
                for (int i = 0; i < treeNode.Nodes.Count; i++)
                {
                    UpdateNode(treeNode.Nodes[i], snapshot.Nodes[i]);
                }
                return;
            }

            // Example: old children A,B,C and new A,C; B has no text match in the snapshot and is
            // removed, then A and C are matched and merged recursively. Removal runs in a second
            // loop so the collection is not changed while being enumerated.
            List<TreeNode> nodesToBeErased = new List<TreeNode>();
            foreach (TreeNode oldNode in treeNode.Nodes)
            {
                TreeNode node = Find(oldNode, snapshot.Nodes);
                if (node == null)
                {
                    nodesToBeErased.Add(oldNode);
                }
            }

            foreach (TreeNode node in nodesToBeErased)
            {
                treeNode.Nodes.Remove(node);
            }

            List<TreeNode> matchedNodes = new List<TreeNode>();
            foreach (TreeNode node in snapshot.Nodes)
            {
                // Passing matchedNodes pairs duplicate texts one to one: with old A,A and new
                // A,A,X, each new A takes a different old A and X is appended.
                TreeNode oldNode = Find(node, treeNode.Nodes, matchedNodes);
                if (oldNode != null)
                {
                    matchedNodes.Add(oldNode);
                    UpdateNode(oldNode, node);
                    // The parent's colour is reset after each child, so it ends up reflecting the
                    // last snapshot child: black if matched, red if appended.
                    NodeUnchanged(treeNode);
                    continue;
                }
                // Unmatched snapshot nodes go to the end, not to their position in the snapshot.
                treeNode.Nodes.Add(node);
                matchedNodes.Add(node);
                NodeChanged(treeNode);
            }
        }

        /// <summary>
        /// Returns the first node with equal text that is not among the matched ones; with none
        /// given, duplicate texts all match the same node.
        /// </summary>
        private TreeNode Find(TreeNode node, TreeNodeCollection treeNodeCollection, List<TreeNode> matchedNodes = null)
        {
            foreach (TreeNode n in treeNodeCollection)
            {
                if (n.Text == node.Text && (matchedNodes == null || !matchedNodes.Contains(n)))
                {
                    return n;
                }
            }

            return null;
        }

        private void NodeUnchanged(TreeNode treeNode)
        {
            treeNode.ForeColor = System.Drawing.Color.Black;
        }

        private void NodeChanged(TreeNode treeNode)
        {
            treeNode.ForeColor = System.Drawing.Color.Red;
        }
    }
}
