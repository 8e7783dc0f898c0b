using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// The preview under an events table of a record with extended event capture: the detail
    /// chart of the selected event in the first tab, then the tabs of the preview (the waveform
    /// and inrush records around the event).
    /// </summary>
    public class ComplexEventPreviewControl : IPreviewControl
    {
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        public ComplexEventPreviewControl(IUpdatePreview eventPreview)
        {
            EventPreview = eventPreview;
            EventView = new ChartDetailedEventView();
            var detail = new TabPage(EventView.Text);
            Control chart = EventView.GetDefaultGuiControl();
            chart.Dock = DockStyle.Fill;
            detail.Controls.Add(chart);
            _tabs.TabPages.Add(detail);
            if (eventPreview != null)
                _tabs.TabPages.AddRange(eventPreview.TabPages.ToArray());
        }

        public ChartDetailedEventView EventView { get; }

        public IUpdatePreview EventPreview { get; }

        public Control GetPreviewControl()
        {
            return _tabs;
        }
    }

    /// <summary>
    /// The preview under an events table when no records were captured around the events: only
    /// the detail chart of the selected event.
    /// </summary>
    public class SimpleEventPreviewControl : IPreviewControl
    {
        private readonly Control _chart;

        public SimpleEventPreviewControl()
        {
            EventView = new ChartDetailedEventView();
            _chart = EventView.GetDefaultGuiControl();
            _chart.Dock = DockStyle.Fill;
        }

        public ChartDetailedEventView EventView { get; }

        public IUpdatePreview EventPreview => null;

        public Control GetPreviewControl()
        {
            return _chart;
        }
    }
}
