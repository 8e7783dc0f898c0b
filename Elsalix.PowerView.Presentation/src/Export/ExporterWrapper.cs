/*
 * Starts an export from a tree node and hands the chosen target's exporter a node-based builder.
 */
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.Export
{
    public class ExporterWrapper
    {
        public void Export(DataNode dataNode, ExportTarget target, bool flagsIncluded, bool globalInterruptsIncluded)
        {
            // A node with no parent record node produces no export and no error.
            var parentData = dataNode.GetParentRecordNode();

            if (parentData == null)
            {
                return;
            }

            // The builder gets the parent record node of the parent record node, which is two
            // record levels above the starting node.
            IExportBuilder builder = new NodeExportBuilder(parentData.GetParentRecordNode(), flagsIncluded, globalInterruptsIncluded);

            target.Exporter.Transform(builder, target);
        }
    }
}
