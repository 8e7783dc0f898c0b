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
    /// Window of the report generators: when it opens it builds the report in the background
    /// (GetReportFinalAsync), lets the subclass rearrange the rendered pages and shows the result
    /// in the report viewer. Editable reports keep the texts typed in the viewer for the next report.
    /// </summary>
    public class ReportForm : Form
    {
        private readonly StiViewerControl _viewer = new StiViewerControl { Dock = DockStyle.Fill };
        private readonly Label _status = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private readonly bool _editable;

        protected ReportForm()
        {
            Controls.Add(_viewer);
            Controls.Add(_status);
            _viewer.Visible = false;
        }

        public ReportForm(IReportRecordProvider recordProvider, object settings, IReportGenerator generator, bool editable)
            : this()
        {
            RecordProvider = recordProvider;
            Settings = settings;
            Generator = generator;
            _editable = editable;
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
                Log.WriteLine("Report creation failed: " + ex);
                _status.Text = ReportingResources.UnableToCreateReport;
                ShowReportDialogWarning();
            }
        }

        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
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
