/*
 * Keeps a node only when it or one of its ancestors is an IP record node, walking up to the root;
 * everything else is excluded.
 */
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class MeanMeasurementFilter : IFilter<DataNode>
    {
        public bool ShouldBeExcluded(DataNode dataNode)
        {
            var temp = dataNode;
            // The do-while checks the node itself first; a null node throws.
            do
            {
                if (NodeTypeExtensions.IsNodeTypeRecordIp(temp.DataNodeType))
                {
                    return false;
                }

                temp = (temp).Parent;
            } while (temp != null);

            return true;
        }
    }
}
