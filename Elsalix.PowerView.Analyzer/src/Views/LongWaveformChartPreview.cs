/*
 * Shows a long waveform chart preview with a jump-to-record button placed over the chart. Clicking
 * the button raises DataNodeRequest, which listeners can pair with the DataNode property set by
 * the caller. CreateChartData creates the button, so it must run before SetButtonVisible or
 * SetButtonInvisible. Init hooks the chart's tip event to build tooltips, and Dispose unhooks it.
 */
using System;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.Updater;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class LongWaveFormChartPreview: LongWaveformChartDetailView, ISupportJumpToRecord 
    {
        public event EventHandler<EventArgs> DataNodeRequest;
        public DataNode DataNode { get; set; }

        private JumpToRecordButton _jmpButton;
        private MasterViewChartDataNoContextMenu _menu;

        /// <summary>
        /// Needs _jmpButton from CreateChartData; before that it throws NullReferenceException.
        /// </summary>
        public  void SetButtonVisible()
        {
            _jmpButton.Visible = true;
            _jmpButton.Enabled = true;
        }

        public  void SetButtonInvisible()
        {
            _jmpButton.Visible = false;
            _jmpButton.Enabled = false;
        }


        protected override IChartData CreateChartData(ChartPanel chart)
        {
            _jmpButton = new JumpToRecordButton();
            _jmpButton.Click += MenuOnRecordRequested;

            // Index 0 puts the button first in the Controls z-order, so it draws above the chart.
            Control.Controls.Add(_jmpButton);
            Control.Controls.SetChildIndex(_jmpButton, 0);

            SimpleChartProperties _state = new SimpleChartProperties(chart.AxChart);
            _menu = new MasterViewChartDataNoContextMenu(this,chart.AxChart,  _state);
            return _menu;
        }

        private void MenuOnRecordRequested(object sender, EventArgs eventArgs)
        {
            // Passes the click's EventArgs on unchanged.
            OnDataNodeRequest(eventArgs);
        }

        public override string Text
        {
            get
            {
                return Localization.GetString("LongWaveformChartDetailPreview");
            }
        }

        public override int SortOrder
        {
            get
            {
                return (int) ViewOrder.MasterDetailLongWaveformChart;
            }
        }

        protected virtual void OnDataNodeRequest(EventArgs e)
        {
            DataNodeRequest?.Invoke(this, e);
        }
        

        /// <summary>
        /// Handlers are attached before InitInternal; AttachHandlers does nothing if the chart data
        /// or its Events is still null at that point.
        /// </summary>
        public override void Init()
        {
            AttachHandlers();
            InitInternal();
        }

        private void AttachHandlers()
        {
            if (_chartData?.Events != null)
            {
                _chartData.Events.TipPoint += ChartEvents_TipPoint;
            }
        }

        private void DetachHandlers()
        {
            if (_chartData?.Events != null)
            {
                _chartData.Events.TipPoint -= ChartEvents_TipPoint;
            }
        }

        /// <summary>
        /// Tooltip text combines the hovered series' measurement, the x-axis data and the point;
        /// the x-axis data must be a TimeMeasurement or the cast throws InvalidCastException.
        /// </summary>
        private void ChartEvents_TipPoint(object sender, ChartTipEventArgs e)
        {
            var valueMeasurement = _chartData.GetMeasurementBySeriesNo(e.Series);
            var xAxisData = (TimeMeasurement)_chartData.GetXAxisData();
            e.Text = Localization.GetChartTooltip(valueMeasurement, xAxisData, e.Point);
        }

        /// <summary>
        /// The tip handler is removed before base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            DetachHandlers();
            base.Dispose(disposing);
        }

    }
}
