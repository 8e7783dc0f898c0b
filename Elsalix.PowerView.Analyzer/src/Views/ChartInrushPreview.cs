/*
 * Shows an inrush chart preview with a jump-to-record button laid over the chart. CreateChartData
 * adds the button, turns on interpolation of hidden points and returns chart data without a
 * context menu. Init then hooks the TipPoint handler and runs InitInternal. A button click raises
 * DataNodeRequest, while DataNode carries the record the owner assigned.
 */
using System;
using System.Windows.Forms;
using DravoTec.WinForms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class ChartInrushPreview : ChartInrushView, ISupportJumpToRecord
    {
        public event EventHandler<EventArgs> DataNodeRequest;

        public DataNode DataNode
        {
            get;
            set;
        }

        private JumpToRecordButton _btnJump;
        private MasterViewChartDataNoContextMenu _menu;

        protected override IChartData CreateChartData(ChartPanel chart)
        {
            _btnJump = new JumpToRecordButton();
            _btnJump.Click += RecordRequestTriggered;
            
            // Child index 0 puts the button at the front of the z-order, so the chart does not
            // cover it.
            Control.Controls.Add(_btnJump);
            Control.Controls.SetChildIndex(_btnJump, 0);

            var properties = new SimpleChartProperties(chart.AxChart);

            chart.AxChart.Data.InterpolateHidden = true;

            _menu = new MasterViewChartDataNoContextMenu(this, chart.AxChart, properties);

            return _menu;
        }
        /// <summary>
        /// Does not call the base Init; it hooks TipPoint first and then runs InitInternal.
        /// </summary>
        public override void Init()
        {
            AttachHandlers();
            InitInternal();
        }
        

        private void RecordRequestTriggered(object sender, EventArgs eventArgs)
        {
            OnDataNodeRequest(eventArgs);
        }

        public override string Text
        {
            get
            {
                return Localization.GetString("ViewNameChartInrushPreview");
            }
        }

        protected virtual void OnDataNodeRequest(EventArgs e)
        {
            DataNodeRequest?.Invoke(this, e);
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
        /// TipPoint is unhooked before the base class disposes the chart.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            DetachHandlers();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both assignments go through InvokeIfRequired, so callers off the button's thread are
        /// routed to it. Visible and Enabled are always set to the same value.
        /// </summary>
        private void SetButtonStatus(bool status)
        {
            _btnJump.InvokeIfRequired(x => x.Visible = status);
            _btnJump.InvokeIfRequired(x => x.Enabled = status);
        }

        public void SetButtonVisible()
        {
            SetButtonStatus(true);
        }

        public void SetButtonInvisible()
        {
            SetButtonStatus(false);
        }
    }
}
