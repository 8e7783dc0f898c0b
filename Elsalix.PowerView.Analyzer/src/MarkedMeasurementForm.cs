using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Tool window of a document that lists the values between the two chart markers of the active
    /// analyzer: one row per channel as the renderer computes them, and the marker times with
    /// their difference above the rows.
    /// </summary>
    internal class MarkedMeasurementForm : BaseToolbar
    {
        private readonly Label _markersLabel = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 40 };
        private readonly DataGridView _grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
        };

        public MarkedMeasurementForm()
        {
            Text = Properties.Resources.MarkedMeasurementText;
            Controls.Add(_grid);
            Controls.Add(_markersLabel);
        }

        /// <summary>
        /// Handler of the renderer's MarkersUpdated; null args (nothing measured yet) clear the
        /// window.
        /// </summary>
        public void ShowMarkers(object sender, MarkersEventHandlerArgs args)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ValueMeasurementDistanceRenderer.MarkersEventHandler(ShowMarkers), sender, args);
                return;
            }
            _grid.DataSource = null;
            _markersLabel.Text = string.Empty;
            if (args == null)
            {
                return;
            }
            var measurement = args.TipInfoChartDistanceMeasurement;
            if (measurement != null && measurement.AreMarkersValid)
            {
                _markersLabel.Text = measurement.Marker1String + " - " + measurement.Marker2String
                    + "  (" + measurement.TimeDifference + ")";
            }
            _grid.DataSource = args.Data;
        }
    }
}
