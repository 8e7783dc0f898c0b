/*
 * Adds a time-shift action to the tree's context menu. The item is offered only when exactly one
 * node is selected and its type counts as a record, never with no node, and a separator follows
 * it. Clicking rechecks the single selection. When the node's data is a PQDataSingleRecord, the
 * TimeShift dialog opens modally on that record's properties and is disposed once closed.
 */
using System;
using System.Drawing;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class TimeShiftMenuItem : NodeMenuItem
    {
        public override bool SupportsNode(DataNode dataNode)
        {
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
            get { return Localization.GetString("ContextMenuTimeShift"); }
        }

        public override Image MenuItemImage
        {
            get
            {
                return null;
            }
        }

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            // The handler reads TreeView.SelectedNode directly, so the single-selection condition
            // is checked again here. Data of any other type leads to no action.
            if (TreeView.SelectedNodes.Count == 1)
            {
                DataNode dataNode = TreeView.SelectedNode.DataNode;
                if (dataNode.ActualData is PQ.PQDataSingleRecord)
                {
                    using (TimeShift f = new TimeShift(((PQ.PQDataSingleRecord)dataNode.ActualData).PQRecordProperties))
                    {
                        f.ShowDialog();
                    }
                }
            }
        }

        public TimeShiftMenuItem(ISupportTreeViewModel dataExplorer)
            : base(dataExplorer)
        {
            PlaceSeparatorAfterItem = true;
        }
    }
}
