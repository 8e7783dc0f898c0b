using System.Windows.Forms;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The document's harmonic analysis tool window: the chart tooltip (the bars of every harmonic
    /// order and THD at the hovered point of a trend chart, with the hovered value as text) that
    /// HarmonicsTooltipRenderer fills. Its close button hides the window.
    /// </summary>
    internal class HarmonicsAnalysisForm : BaseToolbar, IChartTooltip
    {
        private readonly ChartTooltip _tooltip;

        public HarmonicsAnalysisForm()
        {
            Text = Localization.GetString("HarmonicAnalysis");
            _tooltip = new ChartTooltip { Dock = DockStyle.Fill };
            _tooltip.CloseRequest += (s, e) => Hide();
            Controls.Add(_tooltip);
        }

        public IChartData ChartData
        {
            get { return _tooltip.ChartData; }
        }

        public string TipText
        {
            get { return _tooltip.TipText; }
            set { _tooltip.TipText = value; }
        }
    }
}
