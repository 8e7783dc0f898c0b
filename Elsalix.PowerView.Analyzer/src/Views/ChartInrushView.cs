/*
 * Shows inrush recordings as a line chart with a time X axis, one Y axis per group of intervals
 * sharing an axis, and a dashed vertical line at the trigger time. PrepareForMultipleData stores
 * the time data, trigger time and sample spacing in _inrushInfo and draws the marker.
 * AppendMultipleData then adds each node's value axes. The TipPoint handler reads _inrushInfo back
 * to build point tooltips. Handlers are attached in InitInternal and removed in Dispose.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms;

using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <inheritdoc />
    /// <summary>
    /// Class that handles the displaying of in-rush related charts
    /// </summary>
    internal class ChartInrushView : ChartMultipleView
    {
        /// <summary>
        /// Written by PrepareForMultipleData and read by the tooltip handler. Time is null until a
        /// node with time data has been prepared.
        /// </summary>
        protected InrushInfo _inrushInfo;

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIpInrush();
        }

        internal void ChartEvents_TipPoint(object sender, ChartTipEventArgs e)
        {
            // Get the channel axis from the series number
            var channel = _chartData.GetChannelBySeriesNo(e.Series);
            // A series with no channel, or a view without time data, leaves the chart's default
            // tooltip text as it is.
            if (channel == null || _inrushInfo.Time == null)
            {
                return;
            }
            // The tooltip combines the hovered point index with the prepared time array, the
            // trigger time and the sample spacing.
            e.Text = Localization.GetInrushTooltip(channel.Intervals, _inrushInfo.Time.AsSafeArray, e.Point, _inrushInfo.TriggerTime, _inrushInfo.IntervalLengthMs);
        }

        public override void Init()
        {
            _chartData.Chart.Data.InterpolateHidden = true;
        }

        /// <summary>
        /// InitInternal - initializes the GUI control for this specific view.
        /// </summary>
        protected override void InitInternal()
        {
            // Handlers are attached before the base initialization runs, so no tip or marker event
            // raised during it is missed.
            AttachHandlers();

            _chartData.XAxisTitle = Localization.XAxisTrend;
            _chartData.Chart.Data.InterpolateHidden = true;

            base.InitInternal();
        }

        private void AttachHandlers()
        {
            _chartData.MarkersSet += OnMarkersSet;
            if (_chartData?.Events != null)
            {
                _chartData.Events.TipPoint += ChartEvents_TipPoint;
            }
        }
        private void DetachHandlers()
        {
            _chartData.MarkersSet -= OnMarkersSet;
            if (_chartData?.Events != null)
            {
                _chartData.Events.TipPoint -= ChartEvents_TipPoint;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed before the base disposes, so the chart no longer calls back
            // into this view.
            DetachHandlers();
            base.Dispose(disposing);
        }

        protected override void PrepareForMultipleData(IDataNodeView dataNode)
        {
            // Get data
            var timeData = dataNode.TimeData;
            if (timeData != null)
            {
                _chartData.AddToXAxis(new TimeAxis(timeData));
                var triggerTime = dataNode.RecordProperties.InrushTriggerTime;

                // The spacing is taken from the first two samples, so the time data must hold at
                // least two; samples 20 ms apart give 20.
                _inrushInfo.IntervalLengthMs = (timeData.AsSafeArray[1] - timeData.AsSafeArray[0]).TotalMilliseconds;
                _inrushInfo.TriggerTime = triggerTime;
                // DravoTec places DateTime axis values as OLE Automation dates, so the marker line
                // needs the trigger time in that form.
                _inrushInfo.Position = triggerTime.ToOADate();

                // The marker is drawn at the OLE Automation position of the trigger time, with a
                // width of 1 and a dash style.
                _chartData.AddVerticalLine(_inrushInfo.Position, Color.Salmon, Localization.GetMarkerText(dataNode.RecordProperties), 1, System.Drawing.Drawing2D.DashStyle.Dash);
            }
            // Stored even when null, which makes the tooltip handler return early.
            _inrushInfo.Time = timeData;
        }

        public override void UpdateMultiple(IEnumerable<IDataNodeView> dataNodes)
        {
            // Every multiple-node update is redrawn at once with the given nodes through
            // UpdateImmediately.
            UpdateImmediately(dataNodes);
        }

        protected override void AppendMultipleData(IDataNodeView dataNode)
        {
            SetValueAxis(dataNode.MultipleIntervalsCache, dataNode.DisplayColor);
        }

        protected void SetValueAxis(MultipleIntervals intervals, Color color)
        {
            // One node can add several Y axes, one for each subset of intervals that share an
            // axis, all in the node's display color.
            foreach (var intervalsSubset in SameAxisMultipleIntervals.GetListOfSameAxisMultipleIntervals(intervals))
            {
                var channel = new ChannelAxis(intervalsSubset, color);
                _chartData.AddToYAxis(channel);
            }
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.InrushData;
        }

        public override Control GetDefaultGuiControl()
        {
            var ch = new ChartPanel("Inrush view");
            // The panel is drawn as line charts and registered as this view's control before it is
            // returned.
            ch.AxChart.Gallery = Gallery.Lines;
            SetSupportedGuiControl(ch);
            return ch;
        }

        public override string Text => Localization.GetString("ViewNameChartInrush");

        public override string Name => Localization.GetInvariantString("ViewNameChartInrush");

        public override int SortOrder => 300;

        public override int FocusPriority => 100;

        /// <summary>
        /// A struct held in a field and changed field by field in place, so the values persist
        /// between preparation and tooltip requests.
        /// </summary>
        protected struct InrushInfo
        {
            public TimeMeasurement Time;
            public System.DateTime TriggerTime;
            public double IntervalLengthMs;
            public double Position;
        }
    }
}
