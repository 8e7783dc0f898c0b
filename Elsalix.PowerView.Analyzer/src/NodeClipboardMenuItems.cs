/*
 * Tree context-menu commands for the data explorer: cut, copy, paste, delete and rename. Each
 * class states where it applies through SupportsNode and SupportsNullNode and acts on the TreeView
 * selection when clicked. Cut and copy only fill the PqModel clipboard. Paste and delete change
 * the model through the explorer's command manager, with delete wrapped in a TreeViewEditCommand.
 * Rename only starts the label edit.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ModelCommands;
using Elsalix.PowerView.Presentation.ModelCommands.NodeCommand;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Cut and copy put the selected records or sites on the model's clipboard; a paste then moves
    /// or copies them through the command manager.
    /// </summary>
    internal abstract class NodeClipboardMenuItem : NodeMenuItem
    {
        protected NodeClipboardMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }

        public override MenuGroupType MenuGroupType => MenuGroupType.Edit;

        public override bool SupportsNullNode() => false;

        /// <summary>
        /// Records or sites, all of the kind of the node the command is asked about.
        /// </summary>
        protected bool SelectionIsTransferable(DataNode dataNode)
        {
            // The node asked about decides the kind; a record asked about while a site is also
            // selected gives false, so mixed selections cannot be cut or copied.
            if (dataNode.DataNodeType.IsNodeTypeRecord())
                return TreeView.SelectedDataNodes.All(n => n.DataNodeType.IsNodeTypeRecord());
            if (dataNode.DataNodeType.IsNodeTypeSite())
                return TreeView.SelectedDataNodes.All(n => n.DataNodeType.IsNodeTypeSite());
            // Any other node type, such as a sub-site, is never transferable.
            return false;
        }
    }

    internal class NodeCutMenuItem : NodeClipboardMenuItem
    {
        public NodeCutMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }

        public override string MenuItemText => Localization.GetString("ContextMenuCut");

        public override Image MenuItemImage => Resources.CutHS;

        public override Keys ShortcutKeys => Keys.Control | Keys.X;

        public override bool SupportsNode(DataNode dataNode) => SelectionIsTransferable(dataNode);

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            // No node leaves the tree here; Invalidate repaints it with the new clipboard state.
            PqModel.ClipboardCopy(TreeView.SelectedDataNodes, CopyMode.Cut);
            TreeView.Invalidate();
        }
    }

    internal class NodeCopyMenuItem : NodeClipboardMenuItem
    {
        public NodeCopyMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }

        public override string MenuItemText => Localization.GetString("ContextMenuCopy");

        public override Image MenuItemImage => Resources.CopyHS;

        public override Keys ShortcutKeys => Keys.Control | Keys.C;

        public override bool SupportsNode(DataNode dataNode) => SelectionIsTransferable(dataNode);

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            // Unlike cut, copy does not repaint the tree.
            PqModel.ClipboardCopy(TreeView.SelectedDataNodes, CopyMode.Copy);
        }
    }

    /// <summary>
    /// Pastes onto a site, a sub-site or beside a record; with nothing selected, sites go to the
    /// top level.
    /// </summary>
    internal class NodePasteMenuItem : NodeClipboardMenuItem
    {
        public NodePasteMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }

        public override string MenuItemText => Localization.GetString("ContextMenuPaste");

        public override Image MenuItemImage => Resources.PasteHS;

        public override Keys ShortcutKeys => Keys.Control | Keys.V;

        public override bool SupportsNode(DataNode dataNode)
        {
            // Needs clipboard content and a site, sub-site or record as the target node.
            return PqModel.ClipboardContainsData &&
                   (dataNode.DataNodeType.IsNodeTypeSite() || dataNode.DataNodeType.IsNodeTypeSubSite() ||
                    dataNode.DataNodeType.IsNodeTypeRecord());
        }

        public override bool SupportsNullNode() => PqModel.ClipboardContainsData;

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            // Null when nothing is selected, which SupportsNullNode allows; ClipboardPaste
            // receives it as it is.
            var target = TreeView.SelectedNode?.DataNode;
            // BeginUpdate holds redraws while the paste runs; the finally block runs EndUpdate
            // even if the paste throws, so the tree is not left frozen.
            TreeView.BeginUpdate();
            try
            {
                PqModel.ClipboardPaste(DataExplorer.CommandManager, target);
            }
            finally
            {
                TreeView.EndUpdate();
            }
        }
    }

    internal class NodeDeleteMenuItem : NodeClipboardMenuItem
    {
        public NodeDeleteMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }

        public override string MenuItemText => Localization.GetString("ContextMenuDelete");

        public override Image MenuItemImage => Resources.DeleteHS;

        public override bool SupportsNode(DataNode dataNode)
        {
            // Validity is judged on the whole selection, not on the node passed in.
            return new NodeDeleteCommand(TreeView.SelectedDataNodes).IsValid;
        }

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            var nodes = TreeView.SelectedDataNodes;
            // The checks are repeated at click time; an empty or invalid selection does nothing.
            if (nodes.Count == 0) return;
            var command = new NodeDeleteCommand(nodes);
            if (!command.IsValid) return;
            // The deleted nodes leave the tree, so they must not stay selected.
            TreeView.SelectedNode = null;
            DataExplorer.CommandManager.Execute(new TreeViewEditCommand(TreeView, command));
        }
    }

    /// <summary>
    /// Starts editing the node's label; the explorer runs the rename as a command when the edit
    /// ends.
    /// </summary>
    internal class NodeRenameMenuItem : NodeClipboardMenuItem
    {
        public NodeRenameMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }

        public override string MenuItemText => Localization.GetString("ContextMenuRename");

        public override Image MenuItemImage => Resources.RenameFolderHS;

        public override Keys ShortcutKeys => Keys.F2;

        public override bool SupportsNode(DataNode dataNode)
        {
            // Only editable nodes, and only one at a time, because BeginNodeEdit edits the label
            // of a single node.
            return dataNode.EnableEdit && TreeView.SelectedNodes.Count == 1;
        }

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            TreeView.BeginNodeEdit();
        }
    }
}
