/*
 * Assembles the rows of page 3: a fundamental row and one row per harmonic order from 2 to 25,
 * each pairing voltage and current for the same order. The injected sample/pass-rate builder
 * produces every row from a mixed voltage-and-current group, and this class then writes localized
 * Parameter labels. The fundamental row uses 10-minute measurements and has all its pass rates
 * cleared. The harmonic rows use 10-second measurements.
 */
namespace Elsalix.PowerView.Reporting.PV.Chinese.Page3
{
    using Interface;
    using Elsalix.PowerView.PQ;
    using Elsalix.PowerView.Reporting.Chinese.Resources;
    using Elsalix.PowerView.Reporting.PV.Chinese.DataRow;
    using Elsalix.PowerView.V3.Common.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive;

    internal class Page3RowGeneratorImpl : IPageRowGenerator
    {
        private readonly IEnumerable<PQChannel> _channels;

        private readonly IThreePhaseSamplePassRow3Builder _rowType3Type3Builder;

        public Page3RowGeneratorImpl(
            IEnumerable<PQChannel> channels,
            IThreePhaseSamplePassRow3Builder rowType3Type3Builder)
        {
            _channels = channels;
            _rowType3Type3Builder = rowType3Type3Builder;
        }

        public IEnumerable<Object> Generate()
        {
            var results = new List<ThreePhaseSamplePassRow>();

            // Voltage and current share one input because the builder separates them by quantity
            // type. The builder requires a phase 1 voltage, so a group without one throws.
            var firstHarmonics = _channels
                .WhereQuantityType(x => x == QuantityType.Voltage || x == QuantityType.Current)
                .WhereHarmonicNumberBetween(1, 1)
                .SelectSingleMeasurementOfType(IntervalType.Interval10Min);

            var firstHarmonicResult = _rowType3Type3Builder.Build(firstHarmonics);

            // The units come from the built row; the builder sets CurrentUnit only when a phase 1
            // current was found.
            firstHarmonicResult.ParameterVoltage =
                String.Format(GBResources.Page3Row1U, firstHarmonicResult.VoltageUnit);
            firstHarmonicResult.ParameterCurrent =
                String.Format(GBResources.Page3Row1I, firstHarmonicResult.CurrentUnit);

            // Pass rates are cleared to NaN here, whatever the builder computed, so the
            // fundamental row shows no pass rate.
            firstHarmonicResult.PassRatePhaseAVoltage = Single.NaN;
            firstHarmonicResult.PassRatePhaseBVoltage = Single.NaN;
            firstHarmonicResult.PassRatePhaseCVoltage = Single.NaN;

            firstHarmonicResult.PassRatePhaseACurrent = Single.NaN;
            firstHarmonicResult.PassRatePhaseBCurrent = Single.NaN;
            firstHarmonicResult.PassRatePhaseCCurrent = Single.NaN;

            results.Add(firstHarmonicResult);

            // Each group combines the voltage and current measurements of one order, and rows come
            // out in ascending order.
            var harmonicValues = _channels
                .WhereQuantityType(x => x == QuantityType.Voltage || x == QuantityType.Current)
                .WhereHarmonicNumberBetween(2, 25)
                .SelectSingleMeasurementOfType(IntervalType.Interval10Sec)
                .GroupBy(x => x.QuantityInfo.HarmonicNumber)
                .OrderBy(x => x.Key)
                .Select(_rowType3Type3Builder.Build)
                .ToList();

            harmonicValues.ForEach(x => x.ParameterVoltage =
                String.Format(GBResources.Page3Row2To25U, x.HarmonicNumber.ToString(Elsalix.PowerView.Presentation.Localization.CurrentCulture)));
            // The current label also receives the row's current unit as a second format argument.
            harmonicValues.ForEach(x => x.ParameterCurrent =
                String.Format(GBResources.Page3Row2To25I, x.HarmonicNumber.ToString(Elsalix.PowerView.Presentation.Localization.CurrentCulture), x.CurrentUnit));

            results.AddRange(harmonicValues);

            return results;


        }
    }
}
