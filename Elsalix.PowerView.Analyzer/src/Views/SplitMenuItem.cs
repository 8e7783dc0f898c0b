/*
 * Action-group Split entry without an image, offered only for an IP record node when exactly one
 * tree node is selected, and never for the null-node case.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class SplitMenuItem : NodeMenuItem
    {
        public override bool SupportsNode(DataNode dataNode)
        {
            // Both conditions must hold, so an IP record with two nodes selected, or any other
            // node type, gets no Split entry.
            return NodeTypeExtensions.IsNodeTypeRecordIp(dataNode.DataNodeType) &&
                    TreeView.SelectedNodes.Count == 1;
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
            get { return Localization.GetString("ContextMenuSplit"); }
        }
        public override Image MenuItemImage
        {
            get { return null; }
        }

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            MessageBox.Show(Localization.NotImplemented);
        }

        public SplitMenuItem(ISupportTreeViewModel dataExplorer)
            : base(dataExplorer)
        {
        }

    }
}
