/*
 * InitInternal adds a tip provider and hooks the chart's tip and marker events, which Dispose
 * unhooks. PrepareForMultipleData remembers the record node and sets the time axis.
 * AppendMultipleData then adds each node's filtered intervals as y axes. The remembered record
 * node goes into every tooltip context raised through GetTip and every marker context passed on
 * through MarkersSet.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// The trend of a logged record: every checked channel over the record's time axis, one
    /// series per shown interval type, in the channel's colour. Table views zoom and highlight it
    /// (ICanZoom); its point tooltips go to the harmonics popup (GetTip) and its markers to the
    /// marked-measurement window (MarkersSet).
    /// </summary>
    internal class ChartTrendView : ChartMultipleView, ICanRequestExternalTooltip, ICanRequestMeasurementUpdate
    {
        /// <summary>
        /// Null until PrepareForMultipleData runs; tip requests are dropped while it is null.
        /// </summary>
        private IDataNodeView _recordNode;
        private TextTipProvider _tipProvider;

        public event EventHandler<TooltipContextArgs> GetTip;

        protected override void InitInternal()
        {
            base.InitInternal();
            _tipProvider = new SimpleChartTextTipProvider(_chartData);
            // Events may be null, so the tip handler is attached only when it exists; Dispose
            // makes the same check.
            if (_chartData.Events != null)
                _chartData.Events.TipPoint += ChartEvents_TipPoint;
            _chartData.MarkersSet += ChartData_MarkersSet;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp();
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.LoggingData || dataNodeType == DataNodeType.InrushData;
        }

        protected override void PrepareForMultipleData(IDataNodeView dataNode)
        {
            _recordNode = dataNode.GetParentRecordView();
            TimeMeasurement time = dataNode.TimeData;
            // Without time data, no x axis is added.
            if (time != null)
                _chartData.AddToXAxis(new TimeAxis(time));
        }

        protected override void AppendMultipleData(IDataNodeView dataNode)
        {
            MultipleIntervals intervals = dataNode.MultipleIntervalsCache;
            if (intervals == null)
                return;
            // Keeps only the interval types chosen in the display settings.
            intervals = intervals.FilterByIntervalType(SettingsHelper<ViewOptions>.Current.Display.IntervalTypesToFilterExtended);
            Color color = dataNode.DisplayColor;
            // Each group of intervals that share an axis becomes one y axis, all drawn in the
            // node's colour.
            foreach (SameAxisMultipleIntervals series in SameAxisMultipleIntervals.GetListOfSameAxisMultipleIntervals(intervals))
                _chartData.AddToYAxis(new ChannelAxis(series, color));
        }

        private void ChartEvents_TipPoint(object sender, ChartTipEventArgs e)
        {
            // Negative point or series indices, or a missing record node, raise nothing.
            if (e.Point < 0 || e.Series < 0 || _recordNode == null)
                return;
            GetTip?.Invoke(this, new TooltipContextArgs(new TooltipContext(_recordNode, _chartData, e)));
        }

        private void ChartData_MarkersSet(object sender, TooltipContextArgs e)
        {
            // The incoming arguments are dropped; the context carries this view's record node and
            // chart data and no tip point.
            OnMarkersSet(sender, new TooltipContextArgs(new TooltipContext(_recordNode, _chartData, null)));
        }

        public override Control GetDefaultGuiControl()
        {
            var chart = new ChartPanel(Name);
            SetSupportedGuiControl(chart);
            return chart;
        }

        public override string Text => Localization.GetString("ViewNameChartLogging");

        public override string Name => Localization.GetInvariantString("ViewNameChartLogging");

        public override int SortOrder => 200;

        public override int FocusPriority => 500;

        protected override void Dispose(bool disposing)
        {
            // The handlers are removed only if chart data exists, and before the tip provider and
            // the base are disposed.
            if (_chartData != null)
            {
                if (_chartData.Events != null)
                    _chartData.Events.TipPoint -= ChartEvents_TipPoint;
                _chartData.MarkersSet -= ChartData_MarkersSet;
            }
            _tipProvider?.Dispose();
            base.Dispose(disposing);
        }
    }
}
