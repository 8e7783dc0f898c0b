/*
 * Decides which tree nodes an averaging pass leaves out. Only logging-data nodes whose data is a
 * PQChannel can be excluded. Among those, only 200 ms, 10 s and timestamped 10 s frequency and
 * apparent and reactive power channels are excluded. Every other node returns false and is kept.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.V3.Common.Mean
{
    public class EvmenoFilter : IFilter<DataNode>
    {
        public bool ShouldBeExcluded(DataNode type)
        {
            if (type.DataNodeType != DataNodeType.LoggingData ||
                !(type.ActualData is PQChannel pqChannel))
            {
                return false;
            }

            switch(pqChannel.QuantityInfo.QuantityType)
            {
                case QuantityType.Frequency:
                case QuantityType.Frequency10s:
                case QuantityType.Frequency10sTimestamped:
                case QuantityType.ApparentPower:
                case QuantityType.ReactivePower:
                    return true;
                default:
                    return false;
            }
        }
    }
}
