/*
 * Finds the three highest total-active-power averages within the span covered by a record's
 * grouped batches. It takes the one quantity info from the wiring-based provider, finds the
 * matching channel and its RmsAvg measurement, cuts out the sample range from the first to the
 * last batch index, and ranks it descending. A missing channel gives an empty result, and no batch
 * indexes gives a result with an empty list.
 */
using Elsalix.PowerView.Reporting.EnergyDemand.ReportRows;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Mean;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    internal class MaxPowerDemandLogic : IMaxPowerDemandLogic
    {
        private readonly IGroupedBatchIndexProvider _batchIndexProvider;
        private readonly IWiringBasedQuantityInfo _quantityInfo;

        public MaxPowerDemandLogic(IGroupedBatchIndexProvider batchIndexProvider, IWiringBasedQuantityInfo quantityInfo)
        {
            _batchIndexProvider = batchIndexProvider;
            _quantityInfo = quantityInfo;
        }

        public MaxPowerEntityResult Build(PQDataSingleRecord record)
        {
            // Single throws unless the provider returns exactly one quantity info.
            var qInfo = _quantityInfo.GetInfo().Single(); // P total

            // The channel is matched on quantity type and phase type only, and SingleOrDefault
            // throws if more than one channel matches.
            PQChannel PTotalChannel = record.PQRecord.PQChannels.SingleOrDefault(x => x.QuantityInfo.QuantityType == qInfo.QuantityType && x.QuantityInfo.PhaseType == qInfo.PhaseType);
            if (PTotalChannel == null)
            {
                // This result is left at its defaults, so MaxPowerEntity is not set here, unlike
                // the no-batch case below.
                return new MaxPowerEntityResult();
            }

            PQMeasurement PtotalRange = PTotalChannel.PQMeasurements.Single(x => x.IntervalType == IntervalType.RmsAvg);

            var indexes = _batchIndexProvider.GetAllBatchIndexes();
            if (indexes.Length == 0)
            {
                return new MaxPowerEntityResult
                {
                    MaxPowerEntity = new List<MaxPowerEntity>()
                };
            }
            
            // The span runs from the first index of the first group to the last index of the last
            // group.
            var firstIndex = indexes.First().First().Index;
            var lastIndex = indexes.Last().Last().Index;

            // Take(last - first) leaves out the sample at lastIndex itself. Each entity's Index is
            // relative to firstIndex: with firstIndex 100, a peak at sample 105 gets Index 5.
            // Fewer than three samples give fewer entries, and OrderByDescending is stable, so
            // ties keep their sample order.
            var m =
                PtotalRange.AsArray.Skip(firstIndex).Take(lastIndex - firstIndex)
                    .Select((x, i) => new MaxPowerEntity {Index = i, Value = x})
                    .OrderByDescending(x => x.Value)
                    .Take(3)
                    .ToList();

            return new MaxPowerEntityResult {MaxPowerEntity = m, FirstIndex = firstIndex, LastIndex = lastIndex, PtotUnitInfo = PtotalRange.UnitInfo};
        }
    }
}
