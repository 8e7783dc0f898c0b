/*
 * Shows a long-waveform chart preview for transients, with a jump-to-record button in front of the
 * chart, and accepts any node type. Clicking the button raises DataNodeRequest, and DataNode holds
 * the record set by the owner.
 */
using System;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class TransientChartPreview : LongWaveformChartDetailView
    {
        private MasterViewChartDataNoContextMenu _menu;
        private JumpToRecordButton _btnJump;
        public event EventHandler<EventArgs> DataNodeRequest;

        public DataNode DataNode
        {
            get;
            set;
        }

        /// <summary>
        /// SetButtonVisible and SetButtonInvisible use the _btnJump created here, so this method
        /// has to run before either of them.
        /// </summary>
        protected override IChartData CreateChartData(ChartPanel chart)
        {
            _btnJump = new JumpToRecordButton();
            _btnJump.Click += OnRecordRequestTriggered;

            Control.Controls.Add(_btnJump);
            // Index 0 puts the button at the front, so the chart does not hide it.
            Control.Controls.SetChildIndex(_btnJump, 0);

            var properties = new SimpleChartProperties(chart.AxChart);

            _menu = new MasterViewChartDataNoContextMenu(this, chart.AxChart, properties);

            return _menu;
        }

        private void OnRecordRequestTriggered(object sender, EventArgs eventArgs)
        {
            OnDataNodeRequest(eventArgs);
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return true;
        }

        protected virtual void OnDataNodeRequest(EventArgs e)
        {
            DataNodeRequest?.Invoke(this, e);
        }

        /// <summary>
        /// Unlike the inrush preview, these methods set the button directly, without marshaling to
        /// its thread.
        /// </summary>
        public void SetButtonVisible()
        {
            _btnJump.Visible = true;
            _btnJump.Enabled = true;
        }

        public void SetButtonInvisible()
        {
            _btnJump.Visible = false;
            _btnJump.Enabled = false;
        }
    }
}
