/*
 * Chart settings that, unless updating is ignored or suspended, hide the toolbar and data grid,
 * show the legend, and switch rectangular point markers for all series on or off from the display
 * option.
 */
using System.Windows.Forms;
using DravoTec.WinForms;

namespace Elsalix.PowerView.Analyzer
{
    internal class GostChartProperties : ChartProperties
    {
        public GostChartProperties(Chart chart)
            : base(chart)
        {
        }

        public override void UpdateProperties(ViewOptions viewOptions)
        {
            if (IgnoreUpdating)
                return;

            if (_suspendUpdateProperties)
                return;

            _chart.ToolBar.Visible = false;
            _chart.LegendBox.Visible = true;
            _chart.DataGrid.Visible = false;

            _chart.AllSeries.MarkerShape = viewOptions.Display.ChartShowMarkers ? MarkerShape.Rect : MarkerShape.None;
        }
    }
}
