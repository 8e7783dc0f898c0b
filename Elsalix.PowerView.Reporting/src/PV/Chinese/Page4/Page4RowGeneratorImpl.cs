/*
 * Builds the frequency and voltage-dip rows of page 4. It takes the total-frequency channel's
 * first measurement and offsets it by 50. It then makes one row from the signed values and two
 * rows from their positive and negative parts. It adds a row for voltage-dip throughput. Each
 * row's limit comes from the matching criterion's MaxThreshold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.PV.Chinese.DataRow;
using Elsalix.PowerView.Reporting.PV.Chinese.Interface;
using Elsalix.PowerView.Reporting.Chinese.Resources;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.Reporting.PV.Chinese.Page4
{
    internal class Page4RowGeneratorImpl : IPageRowGenerator
    {
        readonly IEnumerable<PQChannel> _pqChannels;
        readonly IList<PQCriteria> _list;

        public Page4RowGeneratorImpl(IEnumerable<PQChannel> pqChannels, IList<PQCriteria> list)
        {
            _pqChannels = pqChannels;
            _list = list;
        }

        public IEnumerable<object> Generate()
        {
            var result = new List<object>();

            //Frequency
            var flickerChannel = _pqChannels.WhereQuantityType(x =>
                                 x == QuantityType.FrequencyTotal).SingleOrDefault();
            // Subtracts 50 from every sample, so a reading of 50.2 becomes 0.2 and one of 49.9
            // becomes -0.1.
            var dataF = flickerChannel.PQMeasurements[0].AsArray.Select(x => x - 50).ToArray();
            // First requires a criterion for each of these three quantity types; these lookups run
            // before any row is built.
            var flickerCrit = (float)_list.First(x => x.QuantityInfo.QuantityType == QuantityType.FrequencyTotal).MaxThreshold;
            var param1 = (float)_list.First(x => x.QuantityInfo.QuantityType == QuantityType.FrequencyDeviationPositive).MaxThreshold;
            var param2 = (float)_list.First(x => x.QuantityInfo.QuantityType == QuantityType.FrequencyDeviationNegative).MaxThreshold;

            var builder = new FrequencyHzBuilder();
            var freqRow = builder.Build(dataF);
            freqRow.Parameter = String.Format(GBResources.Page4Freq, Localization.GetUnit(flickerChannel.PQMeasurements[0]));
            freqRow.GBValue = flickerCrit;
            result.Add(freqRow);

            var rb4 = new RowType4Builder();
            // +devpos
            var positiveData = dataF.Select(x => x < 0 ? 0 : x).ToArray();
            var rowTmax = rb4.Build(positiveData);
            rowTmax.Parameter = String.Format(GBResources.Page4FreqDevPos, Localization.GetUnit(flickerChannel.PQMeasurements[0]));
            rowTmax.GBValue = param1;
            result.Add(rowTmax);

            // -devneg
            var negativeData = dataF.Select(x => x > 0 ? 0 : x)
                                    .ToArray();
            var rowtMin = rb4.Build(negativeData);
            rowtMin.Parameter = String.Format(GBResources.Page4FreqDevNeg, Localization.GetUnit(flickerChannel.PQMeasurements[0]));
            rowtMin.GBValue = param2;
            // RowType4Builder gives a non-negative RMS even for negative data, so mean and
            // probability are negated to show the downward deviation with its sign. Max and min
            // are already signed.
            rowtMin.MeanA *= -1;
            rowtMin.ProbabilityA *= -1;
            result.Add(rowtMin);

            var measurementsUU = _pqChannels.WhereQuantityType(x => x == QuantityType.VoltageDipThroughput);
            // Uses the first cumulative measurement of the voltage-dip throughput channels.
            var harmonicsU = measurementsUU.SelectSingleMeasurementOfType(IntervalType.Cumulative).First().AsArray;
            var rowUU = rb4.Build(harmonicsU);
            rowUU.Parameter = GBResources.Page43PhaseUU;
            result.Add(rowUU);
            rowUU.GBValue = (float)_list.First(x => x.QuantityInfo.QuantityType == QuantityType.VoltageDipThroughput).MaxThreshold;
            return result;
        }
    }
}
