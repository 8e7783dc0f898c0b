/*
 * Assembles the rows of page 1 in order: a fundamental voltage row from 10-minute measurements,
 * one row per voltage harmonic order from 2 to 25 from 10-second measurements, and a final supply
 * frequency row. The injected min/max row builder produces every row. This class then overwrites
 * each row's Parameter label with a resource format string, so the builder's invariant-culture
 * label never reaches the page.
 */
namespace Elsalix.PowerView.Reporting.PV.Chinese.Page1
{
    using Interface;
    using Elsalix.PowerView.PQ;
    using Elsalix.PowerView.Reporting.Chinese.Resources;
    using Elsalix.PowerView.Reporting.PV.Chinese.DataRow;
    using Elsalix.PowerView.V3.Common.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class PageRowGeneratorImpl : IPageRowGenerator
    {
        private readonly IEnumerable<PQChannel> _channels;

        private readonly IThreePhaseMinMaxRowBuilder _rowType1Type1Builder;

        public PageRowGeneratorImpl(
            IEnumerable<PQChannel> channels,
            IThreePhaseMinMaxRowBuilder rowType1Type1Builder)
        {
            _channels = channels;
            _rowType1Type1Builder = rowType1Type1Builder;
        }

        public IEnumerable<Object> Generate()
        {
            var results = new List<ThreePhaseMinMaxRow>();

            var firstHarmonics = _channels
                .WhereQuantityType(x => x == QuantityType.Voltage)
                .WhereHarmonicNumberBetween(1, 1)
                .SelectSingleMeasurementOfType(IntervalType.Interval10Min);

            var firstHarmonicResult = _rowType1Type1Builder.Build(firstHarmonics);

            // The unit is left blank if no fundamental measurement was found, as the builder
            // itself returns a blank row for empty input.
            firstHarmonicResult.Parameter = string.Format(GBResources.Page1Row1, firstHarmonics.Any() ? Elsalix.PowerView.Presentation.Localization.GetUnit(firstHarmonics.ElementAt(0)) : string.Empty);

            // The builder may have filled GBValue from the phase A criterion threshold; clearing
            // it keeps the fundamental row without a limit value.
            firstHarmonicResult.GBValue = null;

            results.Add(firstHarmonicResult);

            // Grouping by harmonic number gives one group per order that holds that order's
            // per-phase measurements. Ordering by key makes the rows run upward, for example 2, 3,
            // 5 when only those orders were measured.
            var harmonicValues = _channels
                .WhereQuantityType(x => x == QuantityType.Voltage)
                .WhereHarmonicNumberBetween(2, 25)
                .SelectSingleMeasurementOfType(IntervalType.Interval10Sec)
                .GroupBy(x => x.QuantityInfo.HarmonicNumber)
                .OrderBy(x => x.Key)
                .Select(_rowType1Type1Builder.Build)
                .ToList();

            // This replaces the builder's invariant-culture label, formatting the harmonic number
            // in the current presentation culture.
            harmonicValues.ForEach(x => x.Parameter =
                String.Format(GBResources.Page1Row2To25, x.HarmonicNumber.ToString(Elsalix.PowerView.Presentation.Localization.CurrentCulture)));

            results.AddRange(harmonicValues);

            // Frequency channels get no harmonic filter; the builder's criteria lookup then
            // matches frequency results on type and phase alone.
            var supplyFrequency = _channels
                .WhereQuantityType(x => x == QuantityType.Frequency)
                .SelectSingleMeasurementOfType(IntervalType.Interval10Sec);

            var supplyFreqResult = _rowType1Type1Builder.Build(supplyFrequency);

            supplyFreqResult.Parameter = GBResources.Page1LastRow;

            results.Add(supplyFreqResult);

            return results;
        }
    }
}
