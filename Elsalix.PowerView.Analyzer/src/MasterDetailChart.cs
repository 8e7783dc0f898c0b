/*
 * Wraps a master chart above a tabbed detail area and turns every navigation gesture into one of
 * two public events. Left and right keys pressed on the chart panel, left and right keys on the
 * control itself, and window moves from the navigation strip all go to btnPrevious_Click or
 * btnNext_Click. Those methods raise OnButtonPreviousClick or OnButtonNextClick with this control
 * as sender, so listeners never see the inner control that started the move.
 */
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Presentation;
using System;
using System.Reactive;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    public partial class MasterDetailChart : UserControl
    {
        public MasterDetailChart()
        {
            InitializeComponent();
            AttachHandlers();
        }

        public event EventHandler OnButtonPreviousClick;

        public event EventHandler OnButtonNextClick;

        private void AttachHandlers()
        {
            _chartMaster.KeyLeftPressed += btnPrevious_Click;
            _chartMaster.KeyRightPressed += btnNext_Click;

            chartNavigation1.ChartWindowMove += ChartNavigation1OnChartWindowMove;
            this.KeyDown += OnKeyPress;
        }

        /// <summary>
        /// The sign of the span picks the direction. For example, a span of -1 tick goes to
        /// previous, while a span of zero or any positive span goes to next.
        /// </summary>
        private  void ChartNavigation1OnChartWindowMove(object sender, ChartWindowArgs e)
        {
            if (e.Span.Ticks < 0 )
            {
                btnPrevious_Click(sender,e);
                return;
            }
            btnNext_Click(sender,e);
        }

        private void OnKeyPress(object sender, KeyEventArgs e)
        {
            // Keys other than Left and Right are ignored.
            if (e.KeyCode == Keys.Left)
            {
                btnPrevious_Click(sender,e);
                return;
            }

            if (e.KeyCode == Keys.Right)
            {
                btnNext_Click(sender, e);
            }
        }

        private void DetachHandlers()
        {
            _chartMaster.KeyLeftPressed -= btnPrevious_Click;
            _chartMaster.KeyRightPressed -= btnNext_Click;

            chartNavigation1.ChartWindowMove -= ChartNavigation1OnChartWindowMove;
        }

        public ChartPanel MasterChart => _chartMaster;

        public TabControl DetailView => _tabsContainer;

        private void btnNext_Click(object sender, EventArgs e)
        {
            OnButtonNextClick?.Invoke(this, e);
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            OnButtonPreviousClick?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed before the base dispose, so the child controls stop calling
            // back into a control that is being torn down.
            DetachHandlers();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
