/*
 * Three overrides fill and show the chart in turn. PrepareForMultipleData clears the collected
 * bars and sets an x axis of harmonic orders. AppendMultipleData runs for each data node and
 * writes the average of each interval type at the node's harmonic order. FinishUpdating turns each
 * collected group into one series before the base finishes. The shared _bars dictionary therefore
 * holds state only between a prepare and a finish. Groups are keyed by quantity, phase type and
 * phase number, so all orders of one phase end up in one series per interval type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DravoTec.WinForms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Harmonics of a logged record as bars over the harmonic order: every checked harmonic
    /// channel gives the average of each shown interval type at its order, one series per
    /// quantity, phase and interval type; in percent mode relative to the phase's fundamental.
    /// </summary>
    internal class ChartHarmonicsView : ChartMultipleView
    {
        /// <summary>
        /// Orders run from 0 to 50, and a harmonic's order is its index in the bar arrays.
        /// </summary>
        protected const int NumberOfHarmonicOrders = 51;

        /// <summary>
        /// The key is quantity type, phase type and phase number, without the order, so orders 3
        /// and 5 of the same phase share one entry.
        /// </summary>
        private readonly Dictionary<Tuple<QuantityType, PhaseType, int>, HarmonicBars> _bars =
            new Dictionary<Tuple<QuantityType, PhaseType, int>, HarmonicBars>();
        private TextTipProvider _tipProvider;

        /// <summary>
        /// Colour and measurement info come from the first node and first measurement of the group;
        /// Values holds one array of averages per interval type.
        /// </summary>
        private class HarmonicBars
        {
            public Color Color;
            public ValueMeasurement.IMeasurementDetailedInfo Info;
            public readonly Dictionary<IntervalType, float[]> Values = new Dictionary<IntervalType, float[]>();
        }

        protected override Gallery DefaultChartGallery
        {
            get { return Gallery.Bar; }
        }

        protected override void InitInternal()
        {
            _chartData.XAxisTitle = Localization.XAxisHarmonics;
            base.InitInternal();
            _tipProvider = new HarmonicsChartTextTipProvider(_chartData);
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            var record = recordDataNode.ParentRecord;
            // Only IP records that have at least one harmonic channel are supported.
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp() && record != null
                   && record.PQRecord.PQChannels.Any(c => c.QuantityInfo.IsHarmonic);
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.LoggingData || dataNodeType == DataNodeType.HarmonicsData;
        }

        protected override void PrepareForMultipleData(IDataNodeView dataNode)
        {
            // Cleared here so that bars from an earlier update do not carry over.
            _bars.Clear();
            _chartData.AddToXAxis(new HarmonicAxis(NumberOfHarmonicOrders));
        }

        protected override void AppendMultipleData(IDataNodeView dataNode)
        {
            MultipleIntervals intervals = dataNode.MultipleIntervalsCache;
            if (intervals == null || !IsShownQuantity(intervals.QuantityInfo))
                return;
            int order = intervals.QuantityInfo.HarmonicNumber;
            // An order outside 0..50, such as 63, is dropped rather than widening the axis.
            if (order < 0 || order >= NumberOfHarmonicOrders)
                return;

            var display = SettingsHelper<ViewOptions>.Current.Display;
            // Interval types are filtered before the optional conversion to percent.
            intervals = intervals.FilterByIntervalType(display.IntervalTypesToFilterExtended);
            if (display.ShowHarmonicIntervalTypesInPercent)
                intervals = GetHarmonicsInPerc(dataNode, intervals);

            var q = intervals.QuantityInfo;
            var key = Tuple.Create(q.QuantityType, q.PhaseType, q.PhaseNumber);
            // Only the first node of a group sets its colour.
            if (!_bars.TryGetValue(key, out HarmonicBars bars))
                _bars[key] = bars = new HarmonicBars { Color = dataNode.DisplayColor };

            foreach (ValueMeasurement measurement in intervals.GetAllIntervals())
            {
                if (!bars.Values.TryGetValue(measurement.IntervalType, out float[] values))
                {
                    // Orders that no node has supplied stay NaN.
                    values = Enumerable.Repeat(float.NaN, NumberOfHarmonicOrders).ToArray();
                    bars.Values[measurement.IntervalType] = values;
                }
                // Each interval collapses to one average; a later node with the same key and order
                // overwrites it.
                values[order] = (float)Average(measurement);
                if (bars.Info == null)
                    bars.Info = measurement.Info;
            }
        }

        protected override void FinishUpdating()
        {
            foreach (var pair in _bars)
            {
                // The group becomes a harmonic list snapshot whose array index is the order.
                var qInfo = new QuantityInfo(pair.Key.Item1, pair.Key.Item2, pair.Key.Item3).SetIsHarmonicListSnapshot(true);
                var measurements = pair.Value.Values.Select(v =>
                {
                    var info = new ValueMeasurement.MeasurementDetailedInfo(pair.Value.Info)
                    {
                        QuantityInfo = qInfo,
                        IntervalType = v.Key
                    };
                    // Each interval type gets one measurement, whose array holds the 51 averages,
                    // with no time data.
                    return new ValueMeasurement(v.Value, null, info);
                }).ToList();
                AddYAxis(SameAxisMultipleIntervals.GetListOfSameAxisMultipleIntervals(
                    new MultipleIntervals(qInfo, measurements, IntervalType.All)), pair.Value.Color);
            }
            // The base runs only after all y axes have been added.
            base.FinishUpdating();
        }

        /// <summary>
        /// The channels this chart shows: the harmonics.
        /// </summary>
        protected virtual bool IsShownQuantity(QuantityInfo quantityInfo)
        {
            return quantityInfo.IsHarmonic;
        }

        protected void AddYAxis(IEnumerable<SameAxisMultipleIntervals> sameAxisMultipleIntervals, Color color)
        {
            foreach (SameAxisMultipleIntervals series in sameAxisMultipleIntervals)
                _chartData.AddToYAxis(new ChannelAxis(series, color));
        }

        /// <summary>
        /// The harmonics in percent of the fundamental: for a harmonic list (one value per order)
        /// the value at order 1, otherwise the average of the order-1 channel of the same quantity
        /// and phase in the node's record.
        /// </summary>
        public static MultipleIntervals GetHarmonicsInPerc(IDataNodeView dataNode, MultipleIntervals intervals)
        {
            // NaN means no fundamental was found; the intervals then stay in their own units.
            double fundamental = double.NaN;
            var q = intervals.QuantityInfo;
            if (q.IsHarmonicsListSnapshot)
            {
                var first = intervals.GetAnyInterval();
                // The length check keeps a short array from being read past its end.
                if (first != null && first.Array != null && first.Array.Length > Utility.FUNDAMENTAL_HARMONIC_NO)
                    fundamental = first.Array[Utility.FUNDAMENTAL_HARMONIC_NO];
            }
            else if (dataNode.ParentRecord != null)
            {
                // The fundamental channel is the one matching the quantity type, phase type and
                // phase number at order FUNDAMENTAL_HARMONIC_NO; only its first measurement is
                // used.
                var channel = dataNode.ParentRecord.PQRecord.PQChannels.FirstOrDefault(c =>
                    c.QuantityInfo.QuantityType == q.QuantityType && c.QuantityInfo.PhaseType == q.PhaseType
                    && c.QuantityInfo.PhaseNumber == q.PhaseNumber && c.QuantityInfo.HarmonicNumber == Utility.FUNDAMENTAL_HARMONIC_NO);
                var measurement = channel == null ? null : channel.PQMeasurements.FirstOrDefault();
                if (measurement != null)
                    fundamental = measurement.AsArray.Where(v => !float.IsNaN(v) && !float.IsInfinity(v)).DefaultIfEmpty(float.NaN).Average();
            }
            // A zero fundamental is treated like a missing one.
            if (double.IsNaN(fundamental) || fundamental == 0)
                return intervals;
            return new HarmonicPercentMultipleIntervals(intervals, fundamental);
        }

        /// <summary>
        /// Averages only finite values, so [1, NaN, 3] gives 2; a null array, or one holding only
        /// NaN and infinities, gives NaN.
        /// </summary>
        private static double Average(ValueMeasurement measurement)
        {
            float[] values = measurement.Array;
            if (values == null)
                return double.NaN;
            var finite = values.Where(v => !float.IsNaN(v) && !float.IsInfinity(v)).ToList();
            return finite.Count == 0 ? double.NaN : finite.Average();
        }

        public override Control GetDefaultGuiControl()
        {
            // The new panel is bound to this view before it is returned.
            var chart = new ChartPanel(Name);
            SetSupportedGuiControl(chart);
            return chart;
        }

        public override string Text => Localization.GetString("ViewNameChartHarmonics");

        public override string Name => Localization.GetInvariantString("ViewNameChartHarmonics");

        public override int SortOrder => 600;

        public override int FocusPriority => 1000;

        protected override void Dispose(bool disposing)
        {
            // The tip provider is null when InitInternal has not run.
            _tipProvider?.Dispose();
            base.Dispose(disposing);
        }
    }
}
