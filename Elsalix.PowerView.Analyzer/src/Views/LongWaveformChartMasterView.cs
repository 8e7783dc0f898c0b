/*
 * Draws the long-waveform RMS as a step chart and shades the selected window as a vertical region
 * over it. PrepareForMultipleData sets the time axis and stores one window length in milliseconds.
 * AppendMultipleData adds one RMS series per node. FinishUpdating reads the axis data back and
 * places the region from the selected boundary to the next one. It falls back to the stored length
 * when no next boundary exists, so it depends on PrepareForMultipleData having run. For MPI___3L
 * records whose time span contains the inrush trigger, the axis is rebased on the trigger, and a
 * dashed marker is drawn at the trigger time.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class LongWaveformChartMasterView : ChartWaveformView
    {
        #region Private variables
        /// <summary>
        /// This index has no upper bound here. FinishUpdating indexes the axis data with it
        /// directly.
        /// </summary>
        private int _selectedWindow;
        private double _singleWindowLengthInMs;
        #endregion
        #region Construction methods

        public LongWaveformChartMasterView(IDataNodeView recordNode) : base(recordNode)
        {

        }

        #endregion

        #region Public methods

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.LongWaveformData;
        }

        #endregion

        #region Public properties

        public int SelectedWindow
        {
            get { return _selectedWindow; }
            // Negative values are ignored, and the previous selection stays.
            set { if (value >= 0) _selectedWindow = value; }
        }

        #endregion
        #region Protected methods

        protected override IChartData CreateChartData(ChartPanel chart)
        {
            ChartProperties chartProperties = new ChartProperties(chart.AxChart);
            return new MasterViewChartData(this, chart.AxChart, chartProperties);
        }

        #endregion
        #region Protected properties

        protected override DravoTec.WinForms.Gallery DefaultChartGallery
        {
            get { return DravoTec.WinForms.Gallery.Step; }
        }

        #endregion

        #region Protected generic methods

        protected override void AppendMultipleData(IDataNodeView dataNode)
        {
            // Each node adds one RMS series in its own display color.
            SetValueAxis(dataNode.LongWaveformRms, dataNode.DisplayColor);
        }

        protected override void PrepareForMultipleData(IDataNodeView dataNode)
        {
            TimeMeasurement time = dataNode.LongWaveformRmsTimeMeasurement;//the original time if the device is not an MPI___3L
            TimeMeasurement timeToUse = time;
            // For the last timestamp, the preceding window length is used instead. This
            // length is used later when the region end falls past the last interval.
            int windowStart = Math.Min(_selectedWindow, time.ActualDateTime.Count() - 2);
            // At least two timestamps are required. With five timestamps and window 4 selected,
            // windowStart = min(4, 3) = 3, so the length is t4 − t3. For example, 100000 ticks /
            // 10000 gives 10.0 ms.
            _singleWindowLengthInMs = (time.ActualDateTime[windowStart + 1].Ticks - time.ActualDateTime[windowStart].Ticks) / (double)TimeSpan.TicksPerMillisecond;
            
            DateTime inrushTriggerTime = dataNode.RecordProperties.InrushTriggerTime;
            // The rebasing checks the original time, so it happens only for MPI___3L records whose
            // trigger falls inside the span.
            if (dataNode.RecordProperties.ActualInstrumentUsed.Family == Family.MPI___3L && timeToUse.Contains(inrushTriggerTime))//there is a non empty inrush trigger that is contained in the master window. So we should change the distance axis offset in the chart
            {
                timeToUse = new TimeMeasurement(time.ActualDateTime, inrushTriggerTime, true);
            }
            SetTimeAxis(timeToUse);//sets the axis normally from 0 to 10ms for each window
            // Unlike the rebasing, the marker does not check the family. Any record whose trigger
            // lies inside the span gets the line.
            if(timeToUse.Contains(inrushTriggerTime))
            {
                _chartData.AddVerticalLine(timeToUse.ToFraction(inrushTriggerTime),System.Drawing.Color.Salmon, Localization.GetMarkerText(dataNode.RecordProperties),1, System.Drawing.Drawing2D.DashStyle.Dash);
            }
        }

        protected override void FinishUpdating()
        {
            IAxisProperties axisProperties = new AxisProperties();
            int selected = SelectedWindow;
            // When there is no axis data, no region is added, but base.FinishUpdating still runs.
            TimeMeasurement time = (TimeMeasurement)_chartData.GetXAxisData();

            if (time != null)
            {
                double argMin, argMax;
                if (time.ShouldDisplayFractions)
                {
                    // Example with fractions [0, 10, 20] and window 1 selected: the region is
                    // 10..20. With window 2 selected, index 3 is past the end, so the region is
                    // 20..20 + _singleWindowLengthInMs.
                    argMin = time.AsIntervalsInFractions[selected];

                    selected++;
                    if (selected < time.AsIntervalsInFractions.Length)
                        argMax = time.AsIntervalsInFractions[selected];
                    else
                        argMax = argMin + _singleWindowLengthInMs;
                }
                else
                {
                    // On the date path the end index is clamped to the last timestamp, so
                    // selecting the last timestamp gives a zero-width region.
                    argMin = time.AsSafeArray[selected].ToOADate();
                    
                    selected++;
                    if (selected >= time.AsSafeArray.Length)
                        selected = time.AsSafeArray.Length - 1;
                    argMax = time.AsSafeArray[selected].ToOADate();
                }
                
                _chartData.AddVerticalRegion(new AxisRegionDefinition(axisProperties, argMin, argMax)); 
            }
            base.FinishUpdating();
        }
        #endregion

        #region Generic View implementation

        public override string Text
        {
            get { return "LongWaveformChartMasterView"; }
        }
        #endregion
    }
}
