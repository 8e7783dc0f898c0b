/*
 * The constructor fills the span list from ChartNavigationTimes and selects the first entry. Each
 * button raises ChartWindowMove with the selected span, negated for the back button, so a listener
 * shifts its window by that signed amount.
 */
using System;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    /// <summary>
    /// Moves a chart's time window: a choice of window spans (ChartNavigationTimes) between a
    /// back and a forward button; ChartWindowMove carries the chosen span, negative for back.
    /// </summary>
    public class ChartNavigation : UserControl
    {
        private readonly ComboBox _spans;

        public ChartNavigation()
        {
            // The list is added first and fills the space between the buttons; the buttons dock at
            // the edges because controls added later are docked first.
            var back = new Button { Text = "<", Width = 23, Dock = DockStyle.Left };
            var forward = new Button { Text = ">", Width = 23, Dock = DockStyle.Right };
            _spans = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            foreach (ComboboxItem item in new ChartNavigationTimes().GetItems())
                _spans.Items.Add(item);
            if (_spans.Items.Count > 0)
                _spans.SelectedIndex = 0;

            // With one hour selected, back raises −01:00:00 and forward raises 01:00:00.
            back.Click += (s, e) => OnChartWindowMove(new ChartWindowArgs(SelectedSpan.Negate()));
            forward.Click += (s, e) => OnChartWindowMove(new ChartWindowArgs(SelectedSpan));

            Controls.Add(_spans);
            Controls.Add(back);
            Controls.Add(forward);
        }

        public event EventHandler<ChartWindowArgs> ChartWindowMove;

        public TimeSpan SelectedSpan
        {
            get
            {
                var item = _spans.SelectedItem as ComboboxItem;
                // With nothing selected the span is zero, so the buttons then ask for no move.
                return item != null ? (TimeSpan)item.Value : TimeSpan.Zero;
            }
        }

        protected virtual void OnChartWindowMove(ChartWindowArgs e)
        {
            ChartWindowMove?.Invoke(this, e);
        }
    }
}
