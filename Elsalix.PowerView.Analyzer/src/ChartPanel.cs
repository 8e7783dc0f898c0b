using System;
using System.Windows.Forms;
using DravoTec.WinForms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The control a chart view shows: the chart below the information strip of
    /// AdditionalInfoPanel, with the chart's left/right arrow keys passed on as
    /// KeyLeftPressed/KeyRightPressed.
    /// </summary>
    public class ChartPanel : AdditionalInfoPanel
    {
        private readonly Chart _chart;

        public ChartPanel() : this(null)
        {
        }

        public ChartPanel(string name)
        {
            if (name != null)
                Name = name;

            _chart = new Chart();
            _chart.KeyDown += Chart_KeyDown;
            Controls.Add(_chart);
        }

        protected override Control DockedControl
        {
            get { return _chart; }
        }

        public Chart AxChart
        {
            get { return _chart; }
        }

        public event EventHandler KeyLeftPressed;
        public event EventHandler KeyRightPressed;

        private void Chart_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left)
                KeyLeftPressed?.Invoke(this, e);
            else if (e.KeyCode == Keys.Right)
                KeyRightPressed?.Invoke(this, e);
        }
    }
}
