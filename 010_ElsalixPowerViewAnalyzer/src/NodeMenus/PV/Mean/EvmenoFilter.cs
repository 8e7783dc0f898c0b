using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    /// <summary>
    /// Leaves harmonic and interharmonic channels, including harmonic phase, out of processing.
    /// </summary>
    public class EvmenoFilter : IFilter<DataNode>
    {
        public bool ShouldBeExcluded(DataNode type)
        {
            // Nodes that are not PQ channels are never excluded, so traversal goes on below them.
            if (type.DataNodeType == NodeType.PQChannel && type.ActualData is PQChannel)
            {
                var quantityType = ((PQChannel) type.ActualData).QuantityInfo.QuantityType;

                switch (quantityType)
                {
                    case QuantityType.HarmCurr:
                    case QuantityType.HarmPhase:
                    case QuantityType.HarmVolt:
                    case QuantityType.InterHarmCurr:
                    case QuantityType.InterHarmVolt:
                        return true;
                }
            }

            return false;
        }
    }
}
