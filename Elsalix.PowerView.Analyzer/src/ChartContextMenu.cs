/*
 * Builds a chart right-click menu from ChartActionMenuProvider and turns its marker events into
 * distance-measurement calls. The constructor caches the chart data's ChartDistanceMeasurement.
 * ShowContextMenu fills a fresh ContextMenuStrip for each hit test and subscribes this object's
 * handlers, which set a marker at an axis value or reset the markers.
 */
using DravoTec.WinForms;
using Elsalix.PowerView.Common;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    class ChartContextMenu : BaseContextMenu
    {
        private readonly ChartDistanceMeasurement _chartDistanceMeasurement;

        public ChartContextMenu(IChartData chartData) : base(chartData)
        {
            _chartDistanceMeasurement = chartData.ChartDistanceMeasurement;
        }

        protected override void ShowContextMenu(HitTestEventArgs e)
        {
            var chartMenu = new ContextMenuStrip();
            var chartMenuProvider = new ChartActionMenuProvider(ChartData, e);

            chartMenuProvider.AppendMenuItems(chartMenu.Items);
            // A new provider is created for each menu opening, so these subscriptions belong to
            // that provider only.
            chartMenuProvider.MarkerSet += OnMarkerSet;
            chartMenuProvider.RemoveMarkers += OnRemoveMarkers;
            
            // show menu
            if (chartMenu.Items.Count > 0)
                chartMenu.Show(Chart, e.Location);
        }

        /// <summary>
        /// Ignores the event arguments and delegates straight to ResetMarkers.
        /// </summary>
        private void OnRemoveMarkers(object sender, MarkerEventArgs marker)
        {
            _chartDistanceMeasurement.ResetMarkers();
        }

        private void OnMarkerSet(object sender, MarkerEventArgs marker)
        {
            // calculate value from pixel
            var xValue = ChartData.GetXAxis().PixelToValue(marker.Point.X);

            // Either display option shifts the value by 0.5, but never both; for example, a pixel
            // mapping to 3.2 becomes 3.7.
            if (SettingsHelper<ViewOptions>.Current.Display.ChartShowTabularData)
                xValue += 0.5;

            else if (SettingsHelper<ViewOptions>.Current.Display.ChartShowLegend)
                xValue += 0.5;

            _chartDistanceMeasurement.SetMarker(xValue, marker.AnnotationType);
        }
    }
}
