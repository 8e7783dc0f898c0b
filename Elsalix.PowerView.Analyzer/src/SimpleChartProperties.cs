/*
 * Applies view options to a chart as a bare display, with the toolbar, legend and data grid hidden
 * and markers set by the display option, unless updates are ignored or suspended.
 */
using DravoTec.WinForms;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer
{
    internal class SimpleChartProperties : ChartProperties
    {
        public SimpleChartProperties(Chart chart)
            : base(chart)
        {
        }

        public override void UpdateProperties(ViewOptions viewOptions)
        {
            // Either flag returns before any setting changes, so the chart keeps its earlier
            // state.
            if (IgnoreUpdating)
                return;

            if (_suspendUpdateProperties)
                return;

            _chart.ToolBar.Visible = false;
            // Unlike GostChartProperties, the legend is hidden here.
            _chart.LegendBox.Visible = false;
            _chart.DataGrid.Visible = false;
            _chart.AllSeries.MarkerShape = viewOptions.Display.ChartShowMarkers ? MarkerShape.Rect : MarkerShape.None;
            // Written only after every setting is applied, so it is skipped on an early return.
            Log.DebugWriteLine(this, "end update props");
        }
    }
}
