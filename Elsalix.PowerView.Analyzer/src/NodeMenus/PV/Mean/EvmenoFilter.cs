/*
 * Excludes harmonic data from mean processing: a logging-data node carrying a PQ channel is
 * excluded when its quantity is a voltage or current harmonic, an interharmonic or a harmonic
 * phase.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class EvmenoFilter : IFilter<DataNode>
    {
        public bool ShouldBeExcluded(DataNode type)
        {
            // Any other node, including group nodes and non-channel logging data, is kept, so its
            // children can still be visited.
            if (type.DataNodeType == DataNodeType.LoggingData && type.ActualData is PQChannel)
            {
                var quantityType = ((PQChannel) type.ActualData).QuantityInfo.QuantityType;

                switch (quantityType)
                {
                    case QuantityType.CurrentHarmonic:
                    case QuantityType.HarmPhase:
                    case QuantityType.VoltageHarmonic:
                    case QuantityType.CurrentInterHarmonic:
                    case QuantityType.VoltageInterHarmonic:
                        return true;
                }
            }

            return false;
        }
    }
}
