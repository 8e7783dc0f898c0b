namespace Elsalix.PowerView.Reporting.CodigoDeRed
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    using Elsalix.PowerView.PQ;
    using Elsalix.PowerView.Reporting.Common;
    using Elsalix.PowerView.Reporting.Common.Interfaces;
    using Elsalix.PowerView.Reporting.Common.Logic;

    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;

    /// <summary>
    /// Represents a report form for the Codigo de Red report.
    /// </summary>
    public class CodigoDeRedReportForm : ReportForm
    {
        #region Fields

        /// <summary>
        /// The settings.
        /// </summary>
        private readonly CodigoDeRedReportSettings _settings;

        /// <summary>
        /// The ShortCurrent report settings
        /// </summary>
        private readonly ShortCurrentReportSettings _shortCurrentReportSettings;

        /// <summary>
        /// The components.
        /// </summary>
        private IContainer components;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CodigoDeRedReportForm"/> class.
        /// </summary>
        public CodigoDeRedReportForm()
        {
            // With this constructor both settings fields stay null, so OnLoad can run only on
            // forms made with the other one.
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CodigoDeRedReportForm"/> class.
        /// </summary>
        /// <param name="recordProvider">The record provider.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="generator">The generator.</param>
        public CodigoDeRedReportForm(IReportRecordProvider recordProvider, object settings, IReportGenerator generator) : base(recordProvider, settings, generator, true)
        {
            // Throws InvalidCastException unless settings is a CodigoDeRedReportSettings; null
            // passes the cast and fails later in OnLoad.
            this._settings = (CodigoDeRedReportSettings)settings;
            // Reads the main recording once, when the form is built.
            this._shortCurrentReportSettings = new ShortCurrentReportSettings(recordProvider.GetMainRecord());
            this.InitializeComponent();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Load" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Replaces these three settings values with ones taken from the main recording on
            // every load.
            this._settings.ReportSettingsMaxLoadCurr = this._shortCurrentReportSettings.GetMaxRecordCurrent();
            this._settings.ReportSettingsTrafoCapac = this._shortCurrentReportSettings.GetMaxApparentPowerEffective();
            this._settings.ManuallySetIsc = this._shortCurrentReportSettings.GetMaxLoadCurrent();
        }

        /// <summary>
        /// Reorganizes the pages.
        /// </summary>
        /// <param name="report">The report.</param>
        protected override void ReorganizePages(StiReport report)
        {
            // Only the first rendered page with each name is moved.
            StiPage page = report.RenderedPages.Items.FirstOrDefault(x => x.Name == "CurrentPage");
            StiPage maxDemandPage = report.RenderedPages.Items.FirstOrDefault(x => x.Name == "MaxDemandPage");

            // A missing page is skipped, so the report may lack either page.
            if (page is not null)
            {
                // Removing before adding keeps the page from appearing twice.
                report.RenderedPages.Remove(page);
                report.RenderedPages.Add(page);
            }
            // Runs after the current page is moved, so the report ends with the current page
            // followed by the max-demand page.
            if (maxDemandPage is not null)
            {
                report.RenderedPages.Remove(maxDemandPage);
                report.RenderedPages.Add(maxDemandPage);
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control" /> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the components.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CodigoDeRedReportForm));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "CodigoDeRedReportForm";
            this.ResumeLayout(false);
        }
        #endregion Constructors
    }
}
