using DravoTec.WinForms;
using Elsalix.PowerView.Analyzer.ViewSnapshots;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Chart data of a master chart (the overview of a long waveform, transient or inrush
    /// record whose windows the detail views show): the chart data of the given chart and
    /// properties, with the standard chart context menu.
    /// </summary>
    class MasterViewChartData : ChartData
    {
        public MasterViewChartData(IViewSnapshotSource view, Chart chart, ChartProperties chartProperties)
            : base(view, chart, chartProperties, true)
        {
        }
    }
}
