/*
 * Adds a context-menu action for record nodes that opens the repair options dialog for the single
 * selected node. Both offering the item and handling the click require exactly one selected node,
 * and the menu is never offered without a node.
 */
using System;
using System.Drawing;
using Elsalix.PowerView.Analyzer.TaskDialogs;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Context-menu action that offers the record repairs (time shift, rescale, unbalance) for one
    /// selected record node.
    /// </summary>
    internal class RepairRecordMenuItem : NodeMenuItem
    {
        public override bool SupportsNode(DataNode dataNode)
        {
            // Both the node type and the tree's selection count decide, so with two records
            // selected the item is not offered.
            return NodeTypeExtensions.IsNodeTypeRecordIp(dataNode.DataNodeType) && TreeView.SelectedNodes.Count == 1;
        }

        public override bool SupportsNullNode()
        {
            return false;
        }

        public override MenuGroupType MenuGroupType
        {
            get { return MenuGroupType.Action; }
        }

        public override string MenuItemText
        {
            get { return Localization.GetString("ContextMenuRepairRecord"); }
        }

        public override Image MenuItemImage
        {
            get { return null; }
        }

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            // The selection is checked again at click time, and the dialog gets the tree's
            // SelectedNode.
            if (TreeView.SelectedNodes.Count == 1)
            {
                RepairDialog.ShowOptions(TreeView.SelectedNode.DataNode);
            }
        }

        public RepairRecordMenuItem(ISupportTreeViewModel dataExplorer)
            : base(dataExplorer)
        {
        }
    }
}
