/*
 * Builds the remaining page-4 rows from the channels' cumulative or RMS-average measurements.
 * These rows cover long-term flicker, positive and negative voltage symmetry, active power,
 * reactive power and power factor. Each row comes from the injected builder. Reactive power and
 * power factor are each built from two quantity types, and only one of each pair is kept, chosen
 * by phase A mean. Rows are returned in a fixed order: flicker, u+, u-, active power, reactive
 * power, power factor.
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
    internal class Page4RowGeneratorOtherImpl : IPageRowGenerator
    {
        readonly IEnumerable<PQChannel> _pqChannels;
        readonly IThreePhaseMinMaxRowBuilder _rowType4Builder;
        readonly double _nominalVoltage;
        /// <summary>
        /// The nominal voltage is only used to decide whether the flicker row shows values.
        /// </summary>
        public Page4RowGeneratorOtherImpl(IEnumerable<PQChannel> pqChannels, IThreePhaseMinMaxRowBuilder rowType4Builder, double nominalVoltage)
        {
            _pqChannels = pqChannels;
            _rowType4Builder = rowType4Builder;
            _nominalVoltage = nominalVoltage;
        }

        public IEnumerable<object> Generate()
        {
            var rows = new List<ThreePhaseMinMaxRow>();
            var flicker = _pqChannels.WhereQuantityType(x => 
                          x == QuantityType.FlickerPLT)
                          .SelectSingleMeasurementOfType(IntervalType.Cumulative);
            var rowTemp = _rowType4Builder.Build(flicker);
            rowTemp.Parameter = GBResources.Page4FlickerPlt;
            // Above 110000 the flicker row keeps its label but every statistic for all three
            // phases is set to NaN. The row is still added, so the row order does not change.
            if (_nominalVoltage > 110000)
            {
                rowTemp.MaximumA = Single.NaN;
                rowTemp.MeanA = Single.NaN;
                rowTemp.MinimumA = Single.NaN;
                rowTemp.ProbabilityA = Single.NaN;
                rowTemp.MaximumB = Single.NaN;
                rowTemp.MeanB = Single.NaN;
                rowTemp.MinimumB = Single.NaN;
                rowTemp.ProbabilityB = Single.NaN;
                rowTemp.MaximumC = Single.NaN;
                rowTemp.MeanC = Single.NaN;
                rowTemp.MinimumC = Single.NaN;
                rowTemp.ProbabilityC = Single.NaN;
            }
            rows.Add(rowTemp);

            //u+
            var yy = _pqChannels.WhereQuantityType(x => 
                        x == QuantityType.VoltageSymmetryPositive)
                        .SelectSingleMeasurementOfType(IntervalType.Cumulative);
            var rowUV1Max = _rowType4Builder.Build(yy);
            rowUV1Max.Parameter = GBResources.Page4UDevPos;
            rows.Add(rowUV1Max);

            //u-
            var cc = _pqChannels.WhereQuantityType(x =>
                        x == QuantityType.VoltageSymmetryNegative)
                        .SelectSingleMeasurementOfType(IntervalType.Cumulative);
            var rowUV2Max = _rowType4Builder.Build(cc);
            rowUV2Max.Parameter = GBResources.Page4UDevNeg;
            rows.Add(rowUV2Max);

            var activePower = _pqChannels.WhereQuantityType(x =>
                               x == QuantityType.ActivePowerTotal)
                               .SelectSingleMeasurementOfType(IntervalType.RmsAvg);
            var rowPPL95TotalNeg = _rowType4Builder.Build(activePower);
            // The unit label comes from the first RMS-average active-power measurement.
            rowPPL95TotalNeg.Parameter = string.Format(GBResources.Page4ActivePower, Localization.GetUnit(activePower.ElementAt(0)));
            // A null GBValue gives a row with no limit; every power row here is set this way.
            rowPPL95TotalNeg.GBValue = null;
            rows.Add(rowPPL95TotalNeg);

            var reactivePower = _pqChannels.WhereQuantityType(x =>
                                x == QuantityType.ReactivePowerSum)
                                .SelectSingleMeasurementOfType(IntervalType.RmsAvg);
            // This row and the signed one below are built before either is added, because only one
            // of them goes in.
            var rowQPL95TotalPos = _rowType4Builder.Build(reactivePower);
            rowQPL95TotalPos.Parameter = string.Format(GBResources.Page4ReactivePower, Localization.GetUnit(reactivePower.ElementAt(0)));
            rowQPL95TotalPos.GBValue = null;

            var reactivePowerSigned = _pqChannels.WhereQuantityType(x =>
                                      x == QuantityType.ReactivePowerVector)
                                      .SelectSingleMeasurementOfType(IntervalType.RmsAvg);
            var rowQPL95TotalSigned = _rowType4Builder.Build(reactivePowerSigned);
            rowQPL95TotalSigned.Parameter = string.Format(GBResources.Page4ReactivePower, Localization.GetUnit(reactivePowerSigned.ElementAt(0)));
            rowQPL95TotalSigned.GBValue = null;

            // Keeps the reactive row whose phase A mean is larger in absolute value, and keeps the
            // sum row on a tie. With means 3 and -5 the signed row is used.
            if (Math.Abs(rowQPL95TotalPos.MeanA) >= Math.Abs(rowQPL95TotalSigned.MeanA))
            {
                rows.Add(rowQPL95TotalPos);
            }
            else
            {
                rows.Add(rowQPL95TotalSigned);
            }
    
            var powerFactor = _pqChannels.WhereQuantityType(x =>
                              x == QuantityType.PowerFactorUniversal)
                              .SelectSingleMeasurementOfType(IntervalType.RmsAvg);
            var rowPfL95Total = _rowType4Builder.Build(powerFactor);
            rowPfL95Total.Parameter = GBResources.Page4PowerFactor;
            rowPfL95Total.GBValue = null;

            // Both power-factor rows carry the same Parameter text, so the report looks the same
            // whichever one is chosen.
            var powerFactorNegative = _pqChannels.WhereQuantityType(x =>
                                      x == QuantityType.PowerFactorTotal)
                                      .SelectSingleMeasurementOfType(IntervalType.RmsAvg);
            var rowPfL95TotalNegative = _rowType4Builder.Build(powerFactorNegative);
            rowPfL95TotalNegative.Parameter = GBResources.Page4PowerFactor;
            rowPfL95TotalNegative.GBValue = null;

            // Opposite of the reactive choice, this keeps the power factor whose phase A mean is
            // smaller in absolute value, and keeps the universal one on a tie. With 0.9 and -0.95
            // the universal row wins.
            if (Math.Abs(rowPfL95Total.MeanA) <= Math.Abs(rowPfL95TotalNegative.MeanA))
            {
                rows.Add(rowPfL95Total);
            }
            else
            {
                rows.Add(rowPfL95TotalNegative);
            }

            // The row list is returned through IEnumerable<object> by covariance, with no copy.
            return rows;
        }
    }
}
