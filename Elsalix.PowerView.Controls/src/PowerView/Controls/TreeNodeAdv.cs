using System.Collections.Generic;
using System.Collections.ObjectModel;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// One node of a TreeViewAdv, standing for one DataNode of the tree model. Children are read
    /// from the model when the node is first expanded.
    /// </summary>
    public class TreeNodeAdv
    {
        private readonly List<TreeNodeAdv> _children = new List<TreeNodeAdv>();

        internal TreeNodeAdv(TreeViewAdv tree, TreeNodeAdv parent, DataNode dataNode)
        {
            Tree = tree;
            Parent = parent;
            DataNode = dataNode;
            Children = new ReadOnlyCollection<TreeNodeAdv>(_children);
        }

        public TreeViewAdv Tree { get; }

        public DataNode DataNode { get; }

        /// <summary>
        /// The parent node; null for the invisible root that holds the top-level nodes.
        /// </summary>
        public TreeNodeAdv Parent { get; private set; }

        public ReadOnlyCollection<TreeNodeAdv> Children { get; }

        internal List<TreeNodeAdv> ChildList => _children;

        /// <summary>
        /// Position among the parent's children, -1 for the root or a removed node.
        /// </summary>
        public int Index => Parent == null ? -1 : Parent._children.IndexOf(this);

        internal bool ChildrenLoaded { get; set; }

        internal System.Windows.Forms.TreeNode ViewNode { get; set; }

        public bool IsExpanded => ViewNode != null && ViewNode.IsExpanded;

        public bool IsSelected => Tree.SelectedNodes.Contains(this);

        public bool IsLeaf => DataNode == null || DataNode.IsLeaf;

        public void Expand()
        {
            Tree.ExpandNode(this);
        }

        public void Collapse()
        {
            ViewNode?.Collapse();
        }

        internal void Detach()
        {
            Parent = null;
        }

        public override string ToString()
        {
            return DataNode?.ToString() ?? string.Empty;
        }
    }
}
