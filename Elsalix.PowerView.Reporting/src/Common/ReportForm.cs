using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Resources;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;

namespace Elsalix.PowerView.Reporting.Common
{
    /// <summary>
    /// Window of the report generators: once shown it builds the report in the background
    /// (GetReportFinalAsync), lets the subclass rearrange the rendered pages and shows the result
    /// in the report viewer, beside the report settings, whose changes build the report again.
    /// Editable reports keep the texts typed in the viewer for the next report.
    /// </summary>
    public class ReportForm : Form
    {
        private readonly StiViewerControl _viewer = new StiViewerControl { Dock = DockStyle.Fill };
        private readonly Label _status = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private readonly PropertyGrid _settingsGrid = new PropertyGrid { Dock = DockStyle.Right, Width = 300, Visible = false };
        private readonly bool _editable;

        protected ReportForm()
        {
            ClientSize = new System.Drawing.Size(1000, 760);
            Controls.Add(_viewer);
            Controls.Add(_status);
            Controls.Add(_settingsGrid);
            _viewer.Visible = false;
        }

        public ReportForm(IReportRecordProvider recordProvider, object settings, IReportGenerator generator, bool editable)
            : this()
        {
            RecordProvider = recordProvider;
            Settings = settings;
            Generator = generator;
            _editable = editable;
            // Report settings (the property-grid settings classes) stand beside the report; a changed value builds it again.
            if (settings is System.ComponentModel.INotifyPropertyChanged)
            {
                _settingsGrid.SelectedObject = settings;
                _settingsGrid.Visible = true;
                _settingsGrid.PropertyValueChanged += async (s, e) => await CreateReportAsync();
            }
        }

        protected IReportRecordProvider RecordProvider { get; }

        protected object Settings { get; }

        protected IReportGenerator Generator { get; }

        /// <summary>
        /// The report shown, once it is built.
        /// </summary>
        public StiReport Report => _viewer.Report;

        /// <summary>
        /// Builds the whole report: by default one report of the generator for the record provider.
        /// </summary>
        protected virtual async Task<StiReport> GetReportFinalAsync()
        {
            return await Generator.CreateReportAsync(RecordProvider, Settings);
        }

        /// <summary>
        /// Called with the rendered report before it is shown; the pages stay as rendered by default.
        /// </summary>
        protected virtual void ReorganizePages(StiReport report)
        {
        }

        protected void ShowReportDialogWarning()
        {
            MessageBox.Show(this, ReportingResources.UnableToCreateReport, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Builds, renders and shows the report; a failure is logged and reported to the user.
        /// </summary>
        public async Task CreateReportAsync()
        {
            _status.Text = "...";
            _status.Visible = true;
            _viewer.Visible = false;
            try
            {
                StiReport report = await GetReportFinalAsync();
                if (_editable)
                    ReportUtil.LoadEditableFields(report);
                report.IsEditedInViewer = _editable;
                if (!report.IsRendered)
                    report.Render();
                ReorganizePages(report);
                _viewer.Report = report;
                _viewer.Visible = true;
                _status.Visible = false;
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "Report creation failed", ex);
                _status.Text = ReportingResources.UnableToCreateReport;
                ShowReportDialogWarning();
            }
        }

        /// <summary>
        /// The report is built once the window is shown, after the windows' own Load handling has completed the settings.
        /// </summary>
        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (Generator != null)
                await CreateReportAsync();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (_editable && _viewer.Report != null)
                ReportUtil.SaveEditableFields(_viewer);
            base.OnFormClosing(e);
        }
    }
}
