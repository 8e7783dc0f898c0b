/*
 * Describes one chart series by name, gallery, color, line style, width and axis index, and copies
 * these values onto a chart series object.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.WinForms;

namespace Elsalix.PowerView.Analyzer {
    class SeriesConfiguration {
        
        public Color Color { get; set; } = Color.Blue;

        public DashStyle LineStyle { get; set; }

        public float LineWidth { get; set; } = 1F;

        public string Name { get; set; } = "Unknown";

        public Gallery Gallery { get; set; } = Gallery.Lines;

        public int AxisID { get; set; }

        public SeriesConfiguration(string name, Gallery gallery, Color color)
            : this(name, gallery) {
            Color = color;
        }

        public SeriesConfiguration(string name, Gallery gallery) {
            Name = name;
            Gallery = gallery;
        }

        /// <summary>
        /// AxisID is used as an index into Panes when splitToPanes is true, or into AxesY
        /// otherwise, so it must be in range for the chosen collection.
        /// </summary>
        internal void CopyToChartSeries(Chart chart, SeriesAttributes series, bool splitToPanes) {
            series.Text = Name;
            series.Color = Color;
            series.Gallery = Gallery;
            if (splitToPanes) {
                series.AxisY = chart.Panes[AxisID].AxisY;
                series.Pane = chart.Panes[AxisID];
            }
            else {
                series.AxisY = chart.AxesY[AxisID];
            }
            // The float width is truncated to short, so 1.9 becomes 1.
            series.Line.Width = (short)LineWidth;
            series.Line.Style = LineStyle;
        }
    }
};
