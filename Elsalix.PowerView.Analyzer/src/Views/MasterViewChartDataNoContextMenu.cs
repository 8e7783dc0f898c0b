using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Analyzer.Views;
using DravoTec.WinForms;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Master chart data that always uses the plain chart menu (HarmonicAnalysisContextMenu: the base chart actions only) instead of the base
    /// class's own.
    /// </summary>
    class MasterViewChartDataNoContextMenu : MasterViewChartData
    {
        public MasterViewChartDataNoContextMenu(IViewSnapshotSource view, Chart chart, ChartProperties chartProperties) : 
            base(view, chart, chartProperties)
        {
        }

        protected override IChartContextMenu CreateChartContextMenu()
        {
            return new HarmonicAnalysisContextMenu(this);
        }
    }
}
