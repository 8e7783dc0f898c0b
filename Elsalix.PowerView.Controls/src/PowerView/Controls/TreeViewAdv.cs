/*
 * Mirrors an ITreeModel in a WinForms TreeView through a second tree of TreeNodeAdv objects: each
 * holds its DataNode and its TreeNode, and the TreeNode's Tag points back so view events map to
 * it. Children are read from the model only when a node is expanded or searched. Model events are
 * applied only to parts already read, found with FindLoaded. Changes the control makes to the view
 * run inside Sync, so the view's handlers do not take them for user actions. The selection is a
 * list whose last node counts as SelectedNode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// The data tree: shows the DataNodes of an ITreeModel and follows the model's events. It
    /// supports a selection of several nodes (Ctrl-click adds or removes one), check boxes on the
    /// nodes that show one, renaming of editable nodes and suspended redrawing.
    /// </summary>
    public class TreeViewAdv : UserControl
    {
        private readonly TreeView _view;
        /// <summary>
        /// Holds the top-level nodes; it has no DataNode and no TreeNode, so its children live in
        /// _view.Nodes.
        /// </summary>
        private readonly TreeNodeAdv _root;
        /// <summary>
        /// Nodes in the order they were selected; the native TreeView selects only one, so when two
        /// or more are selected they are coloured by hand.
        /// </summary>
        private readonly List<TreeNodeAdv> _selection = new List<TreeNodeAdv>();
        private ITreeModel _model;
        private int _updateCount;
        /// <summary>
        /// True while Sync runs; the view's select and check handlers then return at once.
        /// </summary>
        private bool _syncing;

        /// <summary>
        /// Name of the nodes' placeholder child that gives an unread node its expand button.
        /// </summary>
        private const string Placeholder = "\0";

        public event EventHandler SelectionChanged;
        public event EventHandler<TreeViewAdvCancelEventArgs> Expanding;
        public event EventHandler<TreeViewAdvEventArgs> Expanded;
        public event EventHandler<TreeViewAdvEventArgs> Collapsed;
        public event EventHandler<TreeViewAdvEventArgs> NodeMouseDoubleClick;

        /// <summary>
        /// Raised when the user has typed a new name for a node; setting Cancel keeps the old one.
        /// </summary>
        public event EventHandler<LabelEditEventArgs> NodeEdited;

        public class LabelEditEventArgs : TreeViewAdvCancelEventArgs
        {
            public string Label { get; }

            public LabelEditEventArgs(TreeNodeAdv node, string label) : base(node)
            {
                Label = label;
            }
        }

        public TreeViewAdv()
        {
            _root = new TreeNodeAdv(this, null, null) { ChildrenLoaded = true };
            // Every node gets a check box and can be renamed in the view; View_AfterCheck and
            // View_BeforeLabelEdit limit both to DataNodes that allow them.
            _view = new TreeView
            {
                Dock = DockStyle.Fill,
                HideSelection = false,
                LabelEdit = true,
                CheckBoxes = true,
                BorderStyle = BorderStyle.None,
            };
            _view.BeforeExpand += View_BeforeExpand;
            _view.AfterExpand += (s, e) => Expanded?.Invoke(this, new TreeViewAdvEventArgs(GetNode(e.Node)));
            _view.AfterCollapse += (s, e) => Collapsed?.Invoke(this, new TreeViewAdvEventArgs(GetNode(e.Node)));
            _view.NodeMouseClick += View_NodeMouseClick;
            _view.NodeMouseDoubleClick += (s, e) => NodeMouseDoubleClick?.Invoke(this, new TreeViewAdvEventArgs(GetNode(e.Node)));
            _view.AfterSelect += View_AfterSelect;
            _view.BeforeLabelEdit += View_BeforeLabelEdit;
            _view.AfterLabelEdit += View_AfterLabelEdit;
            _view.AfterCheck += View_AfterCheck;
            Controls.Add(_view);
        }

        /// <summary>
        /// The invisible node whose children are the model's top-level nodes.
        /// </summary>
        public TreeNodeAdv Root => _root;

        public ITreeModel Model
        {
            get => _model;
            set
            {
                // Events of the old model are unhooked before the new one's are hooked, and the
                // tree is always read again, so a null model leaves it empty.
                if (_model == value) return;
                if (_model != null) DetachModel(_model);
                _model = value;
                if (_model != null) AttachModel(_model);
                Reload();
            }
        }

        #region Selection

        public ReadOnlyCollection<TreeNodeAdv> SelectedNodes => _selection.AsReadOnly();

        /// <summary>
        /// The node selected last; setting it makes it the only selected node.
        /// </summary>
        public TreeNodeAdv SelectedNode
        {
            get => _selection.Count > 0 ? _selection[_selection.Count - 1] : null;
            set
            {
                // Setting the node that is already the only selection does nothing and raises no
                // event.
                if (_selection.Count == 1 && _selection[0] == value) return;
                // Marks are cleared while the old nodes are still in the list, or they would keep
                // their colours.
                ClearSelectionMarks();
                _selection.Clear();
                if (value != null)
                {
                    // Ancestors are expanded first so the node is shown.
                    EnsureVisible(value);
                    _selection.Add(value);
                }
                // Inside Sync, so View_AfterSelect does not handle this selection a second time.
                Sync(() => _view.SelectedNode = value?.ViewNode);
                MarkSelection();
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// A new list in selection order on every call.
        /// </summary>
        public List<DataNode> SelectedDataNodes => _selection.Select(n => n.DataNode).ToList();

        public DataNode ActiveDataNode => SelectedNode?.DataNode;

        /// <summary>
        /// The record node that holds the selected node (the node itself if it is a record).
        /// </summary>
        public DataNode ParentRecordNode => ActiveDataNode?.GetParentRecordNode();

        public void ClearSelection()
        {
            SelectedNode = null;
        }

        protected virtual void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void View_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (_syncing) return;
            var node = GetNode(e.Node);
            if (node == null) return;
            // Ctrl-click toggles the node only when something is already selected; with an empty
            // selection it selects the node like a plain click. Ctrl-clicking the only selected
            // node empties the selection.
            if ((ModifierKeys & Keys.Control) == Keys.Control && _selection.Count > 0)
            {
                ToggleSelected(node);
            }
            else
            {
                SelectedNode = node;
            }
        }

        private void ToggleSelected(TreeNodeAdv node)
        {
            ClearSelectionMarks();
            // Removes the node if present, otherwise appends it, making it the SelectedNode.
            if (!_selection.Remove(node))
                _selection.Add(node);
            MarkSelection();
            OnSelectionChanged();
        }

        private void View_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click selects the node under the mouse unless it is already selected, so a
            // context menu acts on what the user points at.
            var node = GetNode(e.Node);
            if (e.Button == MouseButtons.Right && node != null && !_selection.Contains(node))
                SelectedNode = node;
        }

        private void ClearSelectionMarks()
        {
            foreach (var n in _selection.Where(n => n.ViewNode != null))
            {
                n.ViewNode.BackColor = _view.BackColor;
                n.ViewNode.ForeColor = _view.ForeColor;
            }
        }

        private void MarkSelection()
        {
            // A single node is shown by the view's own highlight, so it is not coloured.
            if (_selection.Count < 2) return;
            foreach (var n in _selection.Where(n => n.ViewNode != null))
            {
                n.ViewNode.BackColor = System.Drawing.SystemColors.Highlight;
                n.ViewNode.ForeColor = System.Drawing.SystemColors.HighlightText;
            }
        }

        #endregion

        #region Finding and expanding

        /// <summary>
        /// The node of the given DataNode, reading the tree down to it; null if the model does not
        /// hold it.
        /// </summary>
        public TreeNodeAdv FindTreeNodeByDataNode(DataNode dataNode)
        {
            // For a node C under B under top-level A the chain is A, B, C: the root's children are
            // read, then A's, then B's, and C's node is returned. Children are read but not
            // expanded in the view.
            var chain = GetShownChain(dataNode);
            if (chain == null) return null;
            var node = _root;
            foreach (var d in chain)
            {
                LoadChildren(node);
                node = node.ChildList.FirstOrDefault(c => c.DataNode == d);
                if (node == null) return null;
            }
            return node;
        }

        /// <summary>
        /// The DataNode and its ancestors from the top-level node down, leaving out the model's own
        /// root, which is not shown; null when no ancestor is a top-level node.
        /// </summary>
        private List<DataNode> GetShownChain(DataNode dataNode)
        {
            if (dataNode == null) return null;
            LoadChildren(_root);
            var chain = new List<DataNode>();
            // Walks up from the node, putting each ancestor in front, and stops at the first one
            // that is a top-level node; a node with no top-level ancestor gives null.
            for (var d = dataNode; d != null; d = d.Parent)
            {
                chain.Insert(0, d);
                if (_root.ChildList.Any(c => c.DataNode == d)) return chain;
            }
            return null;
        }

        internal void ExpandNode(TreeNodeAdv node)
        {
            // Children are read before Expand, which raises BeforeExpand and so the Expanding
            // event; a handler can still cancel the opening, though the children are then already
            // read.
            EnsureVisible(node);
            LoadChildren(node);
            node.ViewNode?.Expand();
        }

        private void EnsureVisible(TreeNodeAdv node)
        {
            for (var p = node.Parent; p != null && p != _root; p = p.Parent)
                p.ViewNode?.Expand();
        }

        public void ExpandAll()
        {
            BeginUpdate();
            try
            {
                foreach (var node in _root.Children)
                    ExpandSubtree(node);
            }
            finally
            {
                EndUpdate();
            }
        }

        private void ExpandSubtree(TreeNodeAdv node)
        {
            ExpandNode(node);
            foreach (var child in node.Children)
                ExpandSubtree(child);
        }

        private void View_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var node = GetNode(e.Node);
            if (node == null) return;
            var args = new TreeViewAdvCancelEventArgs(node);
            Expanding?.Invoke(this, args);
            // A cancelled expansion leaves the children unread; otherwise they replace the
            // placeholder before the view opens the node.
            e.Cancel = args.Cancel;
            if (!e.Cancel)
                LoadChildren(node);
        }

        #endregion

        #region Editing

        /// <summary>
        /// Starts renaming the selected node when its DataNode allows editing.
        /// </summary>
        public void BeginNodeEdit()
        {
            var node = SelectedNode;
            // Returns when nothing is selected or when the DataNode does not allow editing.
            if (node?.ViewNode == null || !node.DataNode.EnableEdit) return;
            EnsureVisible(node);
            _view.Focus();
            node.ViewNode.BeginEdit();
        }

        private void View_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            var node = GetNode(e.Node);
            // Edits started from the view itself, not only through BeginNodeEdit, are refused for
            // DataNodes that do not allow them.
            e.CancelEdit = node == null || !node.DataNode.EnableEdit;
        }

        private void View_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            var node = GetNode(e.Node);
            // A null label means the user left the edit without a change.
            if (node == null || e.Label == null) return;
            var args = new LabelEditEventArgs(node, e.Label);
            NodeEdited?.Invoke(this, args);
            // The shown text is taken from the model again, so a rename the handler did not apply
            // does not stay on screen.
            e.CancelEdit = true;
            RefreshNode(node);
        }

        private void View_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_syncing) return;
            var node = GetNode(e.Node);
            if (node == null) return;
            // Only DataNodes that show a check box take the state; any other box is set back to
            // unchecked inside Sync, so this handler does not run again for that change.
            if (node.DataNode.ShowCheckbox)
                node.DataNode.IsChecked = e.Node.Checked;
            else
                Sync(() => e.Node.Checked = false);
        }

        #endregion

        #region Updating

        /// <summary>
        /// Suspends redrawing until the matching EndUpdate; calls may nest.
        /// </summary>
        public void BeginUpdate()
        {
            // Only the outermost pair reaches the view: Begin, Begin, End, End calls
            // _view.BeginUpdate on the first and _view.EndUpdate on the last. An EndUpdate with no
            // open BeginUpdate is ignored.
            if (_updateCount++ == 0)
                _view.BeginUpdate();
        }

        public void EndUpdate()
        {
            if (_updateCount == 0) return;
            if (--_updateCount == 0)
                _view.EndUpdate();
        }

        public bool IsUpdating => _updateCount > 0;

        /// <summary>
        /// Hides Control.Invalidate: only calls through a TreeViewAdv reference re-read every
        /// loaded node's text and check state from the model before repainting.
        /// </summary>
        public new void Invalidate()
        {
            RefreshNodes(_root);
            base.Invalidate();
            _view.Invalidate();
        }

        private void RefreshNodes(TreeNodeAdv node)
        {
            // Walks ChildList only, so nodes not read yet are left alone.
            foreach (var child in node.ChildList)
            {
                RefreshNode(child);
                RefreshNodes(child);
            }
        }

        private void RefreshNode(TreeNodeAdv node)
        {
            if (node.ViewNode == null) return;
            // Inside Sync, so setting Checked is not taken for the user's check.
            Sync(() =>
            {
                node.ViewNode.Text = node.DataNode.TextTreeViewFormatted;
                node.ViewNode.Checked = node.DataNode.ShowCheckbox && node.DataNode.IsChecked;
            });
        }

        /// <summary>
        /// Reads the top level of the model again; the selection is cleared.
        /// </summary>
        public void Reload()
        {
            BeginUpdate();
            try
            {
                // The selection is emptied without clearing marks, since all TreeNodes are
                // discarded below; the event is raised once after EndUpdate, even if nothing was
                // selected.
                _selection.Clear();
                foreach (var child in _root.ChildList) child.Detach();
                _root.ChildList.Clear();
                Sync(() => _view.Nodes.Clear());
                // Marked unread so LoadChildren reads the top level again.
                _root.ChildrenLoaded = false;
                LoadChildren(_root);
            }
            finally
            {
                EndUpdate();
            }
            OnSelectionChanged();
        }

        private void LoadChildren(TreeNodeAdv node)
        {
            // Reads a node's children at most once until its flag is cleared; with no model the
            // flag stays unset, so the node can be read once a model is set.
            if (node.ChildrenLoaded || _model == null)
                return;
            node.ChildrenLoaded = true;
            // The root has no TreeNode, so its children go straight into the view; clearing
            // removes the placeholder.
            var views = node == _root ? _view.Nodes : node.ViewNode.Nodes;
            Sync(() => views.Clear());
            foreach (DataNode dataNode in _model.GetChildren(GetPath(node)))
                InsertNode(node, node.ChildList.Count, dataNode);
        }

        private TreeNodeAdv InsertNode(TreeNodeAdv parent, int index, DataNode dataNode)
        {
            var node = new TreeNodeAdv(this, parent, dataNode);
            // Index is clamped to 0..Count: with 3 children, 7 appends at 3 and -1 inserts at 0.
            index = Math.Min(Math.Max(index, 0), parent.ChildList.Count);
            parent.ChildList.Insert(index, node);
            // Tag links the TreeNode back to its TreeNodeAdv for GetNode; a non-leaf gets the
            // placeholder so it shows an expand button before its children are read.
            var view = new TreeNode(dataNode.TextTreeViewFormatted) { Tag = node };
            node.ViewNode = view;
            if (!dataNode.IsLeaf)
                view.Nodes.Add(Placeholder, string.Empty);
            Sync(() =>
            {
                (parent == _root ? _view.Nodes : parent.ViewNode.Nodes).Insert(index, view);
                // Set inside Sync, so View_AfterCheck ignores it.
                view.Checked = dataNode.ShowCheckbox && dataNode.IsChecked;
            });
            return node;
        }

        private void RemoveNode(TreeNodeAdv node)
        {
            var parent = node.Parent;
            // The root has no parent and is never removed.
            if (parent == null) return;
            // The node and its read descendants leave the selection; the event is raised only if
            // one of them was selected.
            bool selectionChanged = RemoveFromSelection(node);
            parent.ChildList.Remove(node);
            node.Detach();
            Sync(() => node.ViewNode?.Remove());
            if (selectionChanged) OnSelectionChanged();
        }

        private bool RemoveFromSelection(TreeNodeAdv node)
        {
            bool removed = _selection.Remove(node);
            foreach (var child in node.ChildList)
                removed |= RemoveFromSelection(child);
            return removed;
        }

        private TreeNodeAdv FindLoaded(TreePath path)
        {
            var node = _root;
            // Follows the path one DataNode at a time and gives null as soon as a level is unread
            // or lacks the node; an empty path gives the root. Model events for unread parts are
            // dropped, since those parts are read fresh when opened.
            foreach (var d in path.FullPath)
            {
                if (!node.ChildrenLoaded) return null;
                node = node.ChildList.FirstOrDefault(c => c.DataNode == d);
                if (node == null) return null;
            }
            return node;
        }

        private TreePath GetPath(TreeNodeAdv node)
        {
            var path = new Stack<DataNode>();
            // Pushed from the node upwards, so Stack.ToArray returns the top-level node first: C
            // under B under A gives A, B, C; the root gives TreePath.Empty.
            for (var n = node; n != null && n != _root; n = n.Parent)
                path.Push(n.DataNode);
            return path.Count == 0 ? TreePath.Empty : new TreePath(path.ToArray());
        }

        private static TreeNodeAdv GetNode(TreeNode view) => view?.Tag as TreeNodeAdv;

        /// <summary>
        /// Runs a change of the inner view without treating its events as the user's.
        /// </summary>
        private void Sync(Action action)
        {
            // The previous value is restored, not false, so a nested Sync does not end the outer
            // one early; finally restores it also when the action throws.
            bool was = _syncing;
            _syncing = true;
            try { action(); }
            finally { _syncing = was; }
        }

        #endregion

        #region Model events

        private void AttachModel(ITreeModel model)
        {
            model.NodesInserted += Model_NodesInserted;
            model.NodesRemoved += Model_NodesRemoved;
            model.NodesChanged += Model_NodesChanged;
            model.StructureChanged += Model_StructureChanged;
            model.NodeAddedToCheckedList += Model_CheckedListChanged;
            model.NodeRemovedFromCheckedList += Model_CheckedListChanged;
            model.NodeExpandRequested += Model_NodeExpandRequested;
        }

        private void DetachModel(ITreeModel model)
        {
            model.NodesInserted -= Model_NodesInserted;
            model.NodesRemoved -= Model_NodesRemoved;
            model.NodesChanged -= Model_NodesChanged;
            model.StructureChanged -= Model_StructureChanged;
            model.NodeAddedToCheckedList -= Model_CheckedListChanged;
            model.NodeRemovedFromCheckedList -= Model_CheckedListChanged;
            model.NodeExpandRequested -= Model_NodeExpandRequested;
        }

        private void Model_NodesInserted(object sender, TreeModelEventArgs e)
        {
            var parent = FindLoaded(e.Path);
            if (parent == null) return;
            // A parent whose TreeNode had no children, so showed as a leaf, gets the placeholder;
            // the new nodes are read when it is expanded.
            if (!parent.ChildrenLoaded)
            {
                // Not read yet: it only needs its expand button.
                if (parent.ViewNode != null && parent.ViewNode.Nodes.Count == 0)
                    Sync(() => parent.ViewNode.Nodes.Add(Placeholder, string.Empty));
                return;
            }
            for (int i = 0; i < e.Children.Length; i++)
            {
                // Nodes already present are skipped, so the same insert reported twice adds
                // nothing; without Indices new nodes are appended.
                if (parent.ChildList.Any(c => c.DataNode == e.Children[i])) continue;
                InsertNode(parent, e.Indices != null ? e.Indices[i] : parent.ChildList.Count, e.Children[i]);
            }
        }

        private void Model_NodesRemoved(object sender, TreeModelEventArgs e)
        {
            var parent = FindLoaded(e.Path);
            // Removals under unread parents need nothing, since their children are read fresh
            // later.
            if (parent == null || !parent.ChildrenLoaded) return;
            foreach (var dataNode in e.Children)
            {
                var node = parent.ChildList.FirstOrDefault(c => c.DataNode == dataNode);
                if (node != null) RemoveNode(node);
            }
        }

        private void Model_NodesChanged(object sender, TreeModelEventArgs e)
        {
            var parent = FindLoaded(e.Path);
            if (parent == null) return;
            // An unread parent has an empty ChildList, so nothing is refreshed under it.
            foreach (var dataNode in e.Children)
            {
                var node = parent.ChildList.FirstOrDefault(c => c.DataNode == dataNode);
                if (node != null) RefreshNode(node);
            }
        }

        private void Model_StructureChanged(object sender, TreePathEventArgs e)
        {
            var node = FindLoaded(e.Path);
            // The root, or a path that cannot be followed through read nodes, makes the whole tree
            // read again, which also clears the selection.
            if (node == null || node == _root)
            {
                Reload();
                return;
            }
            // Remembered before the children go, so the node can be reopened and read again
            // afterwards.
            bool expanded = node.IsExpanded;
            BeginUpdate();
            try
            {
                bool selectionChanged = false;
                foreach (var child in node.ChildList.ToList())
                {
                    selectionChanged |= RemoveFromSelection(child);
                    child.Detach();
                }
                node.ChildList.Clear();
                node.ChildrenLoaded = false;
                // The placeholder goes back in so the node still shows an expand button.
                Sync(() =>
                {
                    node.ViewNode.Nodes.Clear();
                    if (!node.DataNode.IsLeaf) node.ViewNode.Nodes.Add(Placeholder, string.Empty);
                });
                RefreshNode(node);
                // Reopening through ExpandNode reads the new children at once.
                if (expanded) ExpandNode(node);
                if (selectionChanged) OnSelectionChanged();
            }
            finally
            {
                EndUpdate();
            }
        }

        private void Model_CheckedListChanged(object sender, DataNodeEventArgs e)
        {
            var chain = GetShownChain(e.DataNode);
            // Building the chain reads only the top level; FindLoaded then finds the node only if
            // its parents are already read, so unread nodes are left alone.
            var node = chain == null ? null : FindLoaded(new TreePath(chain.ToArray()));
            if (node != null && node != _root) RefreshNode(node);
        }

        /// <summary>
        /// A node the model shows when nothing is selected (the record that replaced the selected
        /// one, as a trim does) becomes the selected, active node.
        /// </summary>
        private void Model_NodeExpandRequested(object sender, DataNodeEventArgs e)
        {
            var node = FindTreeNodeByDataNode(e.DataNode);
            node?.Expand();
            // Taken as the selection only when nothing is selected, so an existing selection is
            // kept.
            if (node != null && SelectedNode == null) SelectedNode = node;
        }

        #endregion
    }
}
