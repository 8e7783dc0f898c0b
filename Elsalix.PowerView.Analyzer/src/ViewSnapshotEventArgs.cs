/*
 * Carries a selected tree node and its ViewSnapshot payload, which is null when the node holds
 * other data.
 */
using System;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer
{
    public class ViewSnapshotEventArgs : EventArgs
    {
        public ViewSnapshot ViewSnapshot { get; set; }
        public DataNode SelectedNode { get; }

        public ViewSnapshotEventArgs(DataNode selectedNode)
        {
            SelectedNode = selectedNode;
            ViewSnapshot = selectedNode.ActualData as ViewSnapshot;
        }
    }
}
