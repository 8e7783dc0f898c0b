/*
 * Chart data that hands its view, chart and properties to ChartData, passing true as the last
 * argument, and uses a HarmonicAnalysisContextMenu as its context menu.
 */
namespace Elsalix.PowerView.Analyzer
{
    internal class GostChartData : ChartData
    {
        public GostChartData(ViewSnapshots.IViewSnapshotSource view, DravoTec.WinForms.Chart chart, ChartProperties chartProperties)
            : base(view, chart, chartProperties, true)
        {

        }
        protected override IChartContextMenu CreateChartContextMenu()
        {
            return new HarmonicAnalysisContextMenu(this);
        }
    }
}
