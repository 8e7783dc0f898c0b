/*
 * Draws waveform data as a line chart. Each record's time measurement becomes the X axis, and each
 * data node's filtered intervals become Y axes, one per group that shares an axis, in the node's
 * display color. InitInternal hooks the chart's marker and tooltip events, and Dispose unhooks
 * them. Marker events are raised again with a context naming RecNode, and tooltips read the X axis
 * back as a TimeMeasurement. Only RecordWaveform records and WaveformData nodes are accepted.
 */
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class ChartWaveformView : ChartMultipleView
    {
        /// <summary>
        /// Record node placed in every marker context; the parameterless constructor leaves it
        /// null, and that null is then passed on.
        /// </summary>
        protected readonly IDataNodeView RecNode;

        public ChartWaveformView() { }

        public ChartWaveformView(IDataNodeView recNode)
        {
            RecNode = recNode;
        }

        protected void SetTimeAxis(TimeMeasurement time)
        {
            // A null time adds no axis and leaves the axis title as it was.
            if (time != null) 
            {
                _chartData.AddToXAxis(new TimeAxis(time));
                _chartData.XAxisTitle = string.Format(Localization.XAxisWaveform, Localization.GetUnit(time.UnitInfo));
            }
        }

        protected void SetValueAxis(MultipleIntervals intervals, Color color)
        {
            // Intervals are grouped so that series sharing an axis get a single ChannelAxis, and
            // every one of these axes is given the same color.
            foreach (SameAxisMultipleIntervals series in SameAxisMultipleIntervals.GetListOfSameAxisMultipleIntervals(intervals))
            {
                ChannelAxis channelAxis = new ChannelAxis(series, color);
                _chartData.AddToYAxis(channelAxis);
            }
        }


        protected override void PrepareForMultipleData(IDataNodeView dataNode)
        {
            SetTimeAxis(dataNode.TimeData);
        }

        protected override void AppendMultipleData(IDataNodeView dataNode)
        {
            // Only interval types listed in the current display settings reach the chart. The
            // setting is read on each call, so a change takes effect at the next append.
            SetValueAxis(dataNode.MultipleIntervalsCache.FilterByIntervalType(SettingsHelper<ViewOptions>.Current.Display.IntervalTypesToFilterExtended), dataNode.DisplayColor);
            
        }

        protected override void InitInternal()
        {
            AttachHandlers();
            base.InitInternal();
        }

        private void AttachHandlers()
        {
            _chartData.MarkersSet += ChartDataOnMarkersSet;
            // Events can be null, so the tooltip handler is attached only when it exists;
            // DetachHandlers makes the same check before removing it.
            if (_chartData.Events != null)
                _chartData.Events.TipPoint += ChartEvents_TipPoint;
        }

        private void ChartDataOnMarkersSet(object sender, TooltipContextArgs eventArgs)
        {
            // The incoming arguments are dropped and replaced by a new context built from RecNode
            // and this chart's data, with null as the third value.
            OnMarkersSet(sender, new TooltipContextArgs(
                new TooltipContext(RecNode, _chartData, null)));
        }

        private void DetachHandlers()
        {
            _chartData.MarkersSet -= ChartDataOnMarkersSet;
            if (_chartData.Events != null)
                _chartData.Events.TipPoint -= ChartEvents_TipPoint;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode) => recordDataNode.DataNodeType == DataNodeType.RecordWaveform;

        public override bool IsDataSupported(DataNodeType dataNodeType) => dataNodeType == DataNodeType.WaveformData;

        public override Control GetDefaultGuiControl()
        {
            var chartPanel = new ChartPanel("Waveform");
            chartPanel.AxChart.Gallery = DravoTec.WinForms.Gallery.Lines;
            SetSupportedGuiControl(chartPanel);
            return chartPanel;
        }

        private void ChartEvents_TipPoint(object sender, ChartTipEventArgs e)
        {
            Log.DebugWriteLine(this, "Chart tip requested");
            ValueMeasurement measurement = _chartData.GetMeasurementBySeriesNo(e.Series);
            
            // X Axis time is always of type TimeMeasurement -- see SetTimeAxis above
            TimeMeasurement timeData = (TimeMeasurement)_chartData.GetXAxisData();

            // e.Point is passed through, so the text describes the hovered point of the series
            // that e.Series identified.
            e.Text = Localization.GetChartTooltip(measurement, timeData, e.Point);
        }

        public override string Text => Localization.GetString("ViewNameChartWaveform");
        public override string Name => Localization.GetInvariantString("ViewNameChartWaveform");

        public override int SortOrder => 300;

        public override int FocusPriority => 100;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            DetachHandlers();
        }
    }
}
