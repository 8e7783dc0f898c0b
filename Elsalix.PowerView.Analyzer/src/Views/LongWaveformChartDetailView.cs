using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using LongWaveformNodeView = Elsalix.PowerView.Presentation.TreeModel.LongWaveformNodeView;
using WaveformWindowProperties = Elsalix.PowerView.Presentation.TreeModel.LongWaveformNodeView.WaveformWindowProperties;



namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Detail chart for one window of a long waveform capture. It shows the window chosen by
    /// WindowNo, with half of each neighbouring window visible on either side.
    /// </summary>
    internal class LongWaveformChartDetailView : ChartWaveformView
    {
        #region Private variables

        private double _minOffset;
        private double _maxOffset;
        private TimeMeasurement _timeMeasurement;

        #endregion

        #region Construction methods

        public LongWaveformChartDetailView()
        {
        }

        public LongWaveformChartDetailView(IDataNodeView recordNode) : base(recordNode)
        {
        }

        #endregion

        #region Public properties

        public int WindowNo { get; set; }

        #endregion

        #region Generic View implementation

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.LongWaveformData;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType == DataNodeType.RecordLongWaveform;
        }

        public override void UpdateMultiple(IEnumerable<IDataNodeView> dataNodes)
        {
            UpdateImmediately(dataNodes);
            // This must run after the update, because it reads the axis minimum and maximum that
            // the update just produced.
            SetVisibleChartRange();
        }

        #endregion
        private void SetVisibleChartRange()
        {
            // The padding offsets are added at the minimum and subtracted at the maximum, which
            // trims the view to the window plus the allowed padding.
            double toSet_start = _chart.AxChart.AxisX.Min + _minOffset;
            double toSet_end = _chart.AxChart.AxisX.Max - _maxOffset;
            var xAxis = _chartData.GetXAxis();
            xAxis.SetScrollView(toSet_start, toSet_end);
        }

        protected override void PrepareForMultipleData(IDataNodeView dataNode)
        {
            // The offsets are only recomputed for waveform windows. Otherwise the previous
            // _minOffset and _maxOffset stay in effect.
            _timeMeasurement = dataNode.TimeData;
            if (dataNode.WindowProperties is WaveformWindowProperties && RecNode != null)
            {
                SetChartOffset(RecNode.LongWaveformRmsTimeMeasurement);
            }

            int offset = dataNode.WindowProperties.GetWindowOffset(WindowNo);
            _chartData.ChartDistanceMeasurement.SetOffset(offset);

            TimeMeasurement time = dataNode.TimeData;//the original time if the device is not an MPI___3L
            // This must be stored before the axis offsets are scaled, because SetOffset reads its
            // unit prefix.
            _timeMeasurement = time;
            TimeMeasurement timeToUse = time;
            DateTime inrushTriggerTime = dataNode.RecordProperties.InrushTriggerTime;
            if (dataNode.RecordProperties.ActualInstrumentUsed.Family == Family.MPI___3L && inrushTriggerTime != DateTime.MinValue)//there is a non empty inrush trigger. So we should change the distance axis offset in the chart
            {
                // The time axis is rebased so that zero falls on the inrush trigger instead of the
                // window start.
                timeToUse = new TimeMeasurement(_timeMeasurement.ActualDateTime, inrushTriggerTime, true);
            }
            SetTimeAxis(timeToUse);//sets the axis normally from 0 to 10ms for each window

            if (timeToUse.Contains(inrushTriggerTime))
            {//this can only happen in case of an MPI___3L device and a non-empty inrush trigger
                _chartData.AddVerticalLine(timeToUse.ToFraction(inrushTriggerTime), System.Drawing.Color.Salmon, Localization.GetMarkerText(dataNode.RecordProperties), 1, System.Drawing.Drawing2D.DashStyle.Dash);
            }
        }
        public override string Text
        {
            get { return Localization.GetString("LongWaveformChartDetailView"); }
        }
        /// <summary>
        /// Axis region bounds are in seconds. On a millisecond axis they are scaled by 1000, for
        /// example 0.005 becomes 5.
        /// </summary>
        private void SetOffset(AxisRegionDefinition e)
        {
            double multiplier = 1;
            if (_timeMeasurement?.UnitInfo.UnitPrefix == UnitPrefix.Milli)
                multiplier = 1000;

            _minOffset = e.Min * multiplier;
            _maxOffset = e.Max * multiplier;
        }
        /// <summary>
        /// Shows half a window of context on each side. The first window gets no left padding, and
        /// the last real window (NumberOfSamples - 2) gets no right padding.
        /// </summary>
        private void SetChartOffset(TimeMeasurement time)
        {

            double windowLength = GetEndTimeOffset(time);
            double leftOffset = windowLength / 2;
            if (WindowNo == 0)
            {
                leftOffset = 0;
            }

            double rightOffset = windowLength / 2;
            if (WindowNo == time.NumberOfSamples - 2)
            {//the "empty" window contains the time of the last measured sample. It means we should display no data for it.
                rightOffset = 0;
            }

            SetOffset(new AxisRegionDefinition(null, leftOffset, rightOffset));
        }
        /// <summary>
        /// Without per-record sample counts, the length is the difference between neighbouring
        /// interval fractions. Otherwise it is the time from the window's first sample to its last,
        /// in seconds. Both paths index WindowNo + 1 or the sample arrays without bounds
        /// checks.
        /// </summary>
        private double GetEndTimeOffset(TimeMeasurement time)
        {
            if (RecNode.ParentRecord.PQRecordProperties.ActualSamplesPerWfRecord == null)
            {
                return time.AsIntervalsInFractions[WindowNo + 1] - time.AsIntervalsInFractions[WindowNo];
            }
            int startSample = RecNode.ParentRecord.PQRecordProperties.ActualSamplesPerWfRecord.Take(WindowNo).Sum();
            int lastSample = startSample + RecNode.ParentRecord.PQRecordProperties.ActualSamplesPerWfRecord.ElementAt(WindowNo) - 1;
            return (RecNode.ParentRecord.PQTimeAxis.ActualDateTime[lastSample] - RecNode.ParentRecord.PQTimeAxis.ActualDateTime[startSample]).TotalSeconds;
        }
    }
}
