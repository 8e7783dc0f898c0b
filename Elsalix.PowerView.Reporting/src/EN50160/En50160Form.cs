/*
 * Builds one merged EN 50160 report from records split into seven-day chunks. The week start comes
 * from the settings. Each chunk gets its own report, and the reports are generated concurrently.
 * Each report is then rendered and merged in chunk order, so the final document has one section
 * per week.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Elsalix.PowerView.Reporting.EN50160
{
    public class En50160Form : ReportForm
    {
        private System.ComponentModel.IContainer components;

        public En50160Form(IReportRecordProvider recordProvider, object settings, IReportGenerator generator) : base(recordProvider, settings, generator, true)
        {
            InitializeComponent();
        }

        protected override async Task<StiReport> GetReportFinalAsync()
        {
            StiReportMerger reportMerger = new StiReportMerger();
            // Settings must implement both IReportPeriodics and ISupportStartWeekDay, or these
            // casts throw InvalidCastException.
            ReportPeriodics reportPeriodics = ((IReportPeriodics)Settings).ReportPeriodics;
            SplitRecordSettingsAdapter adapter = new SplitRecordSettingsAdapter((ISupportStartWeekDay)Settings);
            IEnumerable<PQDataSingleRecord> recordSet = RecordProvider.GetRecordsSplit(TimeSpan.FromDays(7), adapter);
            // In Single mode only the first week is reported. For example, three weeks of data
            // yield one section.
            if (reportPeriodics == ReportPeriodics.Single)
            {
                var firstRecord = recordSet.Take(1);
                recordSet = firstRecord;
            }
            // A chunk with no channels gets an empty StiReport instead of a generated one.
            // Task.WhenAll keeps the results in chunk order.
            var reports = await Task.WhenAll(recordSet.Select(x => x.PQRecord.PQChannels.Count > 0 ? Generator.CreateReportAsync(new SimpleReportRecordProvider(x), Settings) : Task.FromResult(new StiReport())));
            // The warning does not stop the method, so an empty merge is still returned.
            if (reports.Length == 0)
                ShowReportDialogWarning();

            reports.ForEach(report =>
            {
                // If the Report contents have been initialized in another thread (another report),
                // the Render call will just return without attempting another rendering pass.
                // Render the report here to avoid InvalidOperationExceptions in StiReport.Clone
                report.Render();
                reportMerger.Merge(report);
            });

            return reportMerger.GetMergedReport();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(En50160Form));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "En50160Form";
            this.ResumeLayout(false);
        }
    }
}
