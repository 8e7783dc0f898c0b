/*
 * Picks the average-demand precalculation strategy for the configured energy direction. It holds
 * the dependencies the strategies need and passes the same three to whichever one Get builds. Both
 * directions therefore share one aggregator, one pollution divisor choice and one load unbalance
 * switch.
 */
using System;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    class AvgDemandPrecalculateFactory
    {
        private readonly IRecordIntervalAggregator _intervalAggregator;
        private readonly EnergyDirection _energyDirection;
        private readonly IHarmonicPollutionDirectionQuantity _pollutionDirectionQuantity;
        private readonly ILoadUnbalanceSupported _loadUnbalanceSupported;

        public AvgDemandPrecalculateFactory(IRecordIntervalAggregator intervalAggregator,
            EnergyDirection energyDirection, IHarmonicPollutionDirectionQuantity pollutionDirectionQuantity,
            ILoadUnbalanceSupported loadUnbalanceSupported)
        {
            _intervalAggregator = intervalAggregator;
            _energyDirection = energyDirection;
            _pollutionDirectionQuantity = pollutionDirectionQuantity;
            _loadUnbalanceSupported = loadUnbalanceSupported;
        }

        public IAvgDemandPrecalc Get()
        {
            // Each call builds a new instance. Any direction besides Consumed and Generated throws
            // NotImplementedException.
            switch (_energyDirection)
            {
                case EnergyDirection.Consumed:
                    return new AvgDemandPrecalcConsumed(_intervalAggregator, _pollutionDirectionQuantity, _loadUnbalanceSupported);
                case EnergyDirection.Generated:
                    return new AvgDemandPrecalcGenerated(_intervalAggregator, _pollutionDirectionQuantity, _loadUnbalanceSupported);
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
