/*
 * Produces one energy-demand report row per quantity info from the wiring-based provider. For each
 * quantity it finds the channel matching type, phase type and phase number, and aggregates the
 * RmsAvg samples per interval with a sum calculator. It writes their total and their average with
 * the measurement unit, plus a short symbol name and a long localized name. A quantity without a
 * channel still yields a row, left empty.
 */
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.EnergyDemand.Logic;
using Elsalix.PowerView.Reporting.EnergyDemand.Resources;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.V3.Common.Calculator;
using Elsalix.PowerView.V3.Common.Mean;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Reporting.EnergyDemand.ReportRows
{
    public class EnergyDemandReportRowBuilder : IReportRows<EnergyDemandRow>
    {
        private readonly PQDataSingleRecord _rec;

        private readonly AverageCalculatorProvider _calculatorProvider;

        private readonly RecordIntervalAggregator _intervalAggregator;

        private readonly IWiringBasedQuantityInfo _quantityInfo;

        public EnergyDemandReportRowBuilder(PQDataSingleRecord rec, RecordIntervalAggregator intervalAggregator,
            IWiringBasedQuantityInfo quantityInfo)
        {
            _rec = rec;
            _intervalAggregator = intervalAggregator;
            _quantityInfo = quantityInfo;
            // The calculator provider is created per builder rather than injected.
            _calculatorProvider = new AverageCalculatorProvider();
        }

        /// <summary>
        /// Rows are built lazily, one per quantity info, as the caller enumerates.
        /// </summary>
        public IEnumerable<EnergyDemandRow> Build()
        {
            foreach (var qInfo in _quantityInfo.GetInfo())
            {
                yield return CreateRow(qInfo);
            }
        }

        private EnergyDemandRow CreateRow(IQuantityInfo qInfo)
        {
            var row = new EnergyDemandRow();
            // The quantity sign is rendered as a superscript after the symbol in the short name.
            var qSign = PQConversion.GetQuantitySign(qInfo.QuantityType);

            var qChannel = _rec.PQRecord.PQChannels.SingleOrDefault(x =>
                x.QuantityInfo.QuantityType == qInfo.QuantityType && x.QuantityInfo.PhaseType == qInfo.PhaseType &&
                x.QuantityInfo.PhaseNumber == qInfo.PhaseNumber);

            if (qChannel == null)
            {
                return row;
            }

            var rangeOne = qChannel.PQMeasurements.Single(x => x.IntervalType == IntervalType.RmsAvg);
            // The aggregator returns one value per interval computed with SumCalc; QValue is the
            // sum of these values.
            var batch10minAverage = _intervalAggregator.GetInterval(rangeOne.AsArray, new SumCalc());

            // The averaging calculator is chosen by the measurement's quantity type and applied to
            // the per-interval values to give QValueAvg.
            var rangeOneAggregator = _calculatorProvider.GetCalculator(rangeOne.QuantityInfo.QuantityType);

            row.SetValueWithUnit("QValue", batch10minAverage.Sum(), rangeOne.UnitInfo);
            row.SetValueWithUnit("QValueAvg", rangeOneAggregator.Calculate(batch10minAverage), rangeOne.UnitInfo);

            row.SetString("QNameShort", Localization.GetSymbolOnly(qInfo.QuantityType) + HtmlHelper.TextSuperscript(Localization.GetQuantitySign(qSign)));
            // The long name is looked up in the EnergyDemand resources by the enum name, in the
            // current culture.
            row.SetString("QNameLong", EnergyDemandResources.ResourceManager.GetString(qInfo.QuantityType.ToString(), Localization.CurrentCulture));

            return row;
        }
    }
}
