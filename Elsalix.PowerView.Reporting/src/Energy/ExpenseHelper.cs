/*
 * Prices an energy measurement against tariffs and gives one cost per group of sample indexes
 * supplied by the batch index provider. For every sample in a group it finds the tariff in force
 * at the start of that sample's interval. It multiplies the raw measured value by the tariff's
 * price, converts the product to the tariff's prefix and adds it to the group's total. The same
 * loop also adds the cost and the energy into the matched Tariff objects, so those tariffs carry
 * running totals after Expense returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.Reporting.Energy
{
    public class ExpenseHelper
    {
        private readonly IGroupedBatchIndexProvider _recordIntervalAggregator;

        private IEnumerable<Tariff> Tariffs { get; set; }

        private EnergyChannelResultInfo EnergyChannelResultInfo { get; set; }

        public ExpenseHelper(IGroupedBatchIndexProvider recordIntervalAggregator, IEnumerable<Tariff> tariffs,
            EnergyChannelResultInfo energyChannelResultInfo)
        {
            _recordIntervalAggregator = recordIntervalAggregator;
            Tariffs = tariffs;
            this.EnergyChannelResultInfo = energyChannelResultInfo;
        }

        public ExpenseResultInfo Expense(UnitInfo unit)
        {
            return new ExpenseResultInfo(GenerateDataTableExpense(unit), EnergyChannelResultInfo);
        }

        private IList<decimal> GenerateDataTableExpense(UnitInfo unit)
        {
            var scaler = new BasicScaler();
            var result = new List<decimal>();

            // Prices the raw measurement samples, not the interval sums in Result.
            var values = this.EnergyChannelResultInfo.Measurement.AsArray;
            if (values == null)
            {
                return result;
            }

            var timeLine = this.EnergyChannelResultInfo.Measurement.ParentChannel.TimeAxis.ActualDateTime;
            var tariffs = this.EnergyChannelResultInfo.RecordInfo.Tariffs;

            // A record with no tariffs gets an empty tariff added to its own collection, so this
            // change stays on the record.
            if (tariffs.Count == 0)
            {
                tariffs.Add(Tariff.GetEmptyTariff());
            }

            var applicableTariffProvider = new ApplicableTariffProvider(tariffs);

            var groupedIndexes = _recordIntervalAggregator.GetAllBatchIndexes();

            foreach (var grouping in groupedIndexes)
            {
                decimal bestPrice = 0;

                // Only the first and last index of a group are read, and every sample between them
                // is priced, so each group is treated as one contiguous run.
                var first = grouping.First().Index;
                var last = grouping.Last().Index;

                for (var i = first; i <= last; i++)
                {
                    var index = timeLine[i];

                    // The lookup time is the sample's stamp minus one recording interval. With an
                    // IntervalDuration of 600, a sample stamped 10:10 is priced by the tariff in
                    // force at 10:00.
                    var start = index.AddSeconds(-this.EnergyChannelResultInfo.Measurement.ParentChannel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration);

                    var tariff =
                        applicableTariffProvider.GetApplicableTariff(start, EnergyChannelResultInfo);

                    // Samples with no applicable tariff add nothing, so a group where no tariff
                    // applies reports 0.
                    if (tariff != null)
                    {
                        var tariffInterval = tariff.UnitInfo.UnitPrefix;
                        var measuredValue = values[i];

                        // NaN and infinite values count as 0, so the decimal casts below do not
                        // throw OverflowException.
                        if (!measuredValue.IsFinite())
                        {
                            measuredValue = 0;
                        }

                        // For example, a measured 2.5 with a tariff value of 0.2 gives 0.5, which
                        // is then re-expressed from the measurement's prefix in the tariff's
                        // prefix.
                        var tariffValueBasedOnMeasurementUnit =
                            scaler.ChangePrefix(EnergyChannelResultInfo.Measurement.UnitInfo.UnitPrefix,
                                measuredValue * (float) tariff.Value, tariffInterval);

                        bestPrice += (decimal) tariffValueBasedOnMeasurementUnit;

                        // These tariff totals are only ever added to, so a second Expense call on
                        // the same tariffs adds on top of the first.
                        tariff.CurrentValue += (decimal) tariffValueBasedOnMeasurementUnit;
                        tariff.CurrrentEnergy += scaler.ChangePrefix(EnergyChannelResultInfo.Measurement.UnitInfo.UnitPrefix,
                                measuredValue, unit.UnitPrefix);
                    }
                }

                result.Add(bestPrice);
            }

            return result;
        }
    }
}
