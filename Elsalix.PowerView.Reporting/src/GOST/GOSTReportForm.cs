/*
 * Builds one merged report. For each time span of interest from the settings, it splits the
 * provider's records, generates one report per piece concurrently, then numbers, renders and
 * merges them in order. The settings object is cast to IReportId, GostReportSettings,
 * IReportPeriodics and ISupportStartWeekDay, so it must implement all of them.
 */
using Elsalix.PowerView.PQ;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PowerView.Reporting.Common;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.GOST
{
    public class GostReportForm : ReportForm
    {
        private System.ComponentModel.IContainer components;

        public GostReportForm()
        {
            InitializeComponent();
        }

        public GostReportForm(IReportRecordProvider recordProvider, object settings, IReportGenerator generator)
            : base(recordProvider, settings, generator, false)
        {
            InitializeComponent();
        }

        protected override async Task<StiReport> GetReportFinalAsync()
        {
            // One enumerator serves the whole run, so report numbers continue across time spans
            // instead of restarting.
            var reportEnumerator = new GostReportEnumerator(((IReportId)Settings).ReportNo);
            var timeSpans = ((GostReportSettings)Settings).GetTimeSpansOfInterest();

            var reportMerger = new StiReportMerger();
            var periodics = ((IReportPeriodics)Settings).ReportPeriodics;

            var reportCount = 0;
            foreach (var timeSpan in timeSpans)
            {
                var records = this.RecordProvider.GetRecordsSplit(timeSpan, new SplitRecordSettingsAdapter((ISupportStartWeekDay)this.Settings));
                if (periodics == ReportPeriodics.Single)
                {
                    // With single periodicity, only the first split piece of each span is
                    // reported.
                    records = records.Take(1);
                }

                var tasks = records.Select(async x => await this.Generator.CreateReportAsync(new SimpleReportRecordProvider(x), this.Settings)).ToArray();

                // Task.WhenAll returns results in the order of the tasks, so the reports keep the
                // order of the records.
                var reports = await Task.WhenAll(tasks);
                reportCount += reports.Length;

                // Numbering, rendering and merging run one after another on this thread, so IDs
                // follow record order.
                reports.ForEach(report =>
                {
                    RegisterReportId(report, reportEnumerator);
                    report.Render();
                    reportMerger.Merge(report);
                });
            }
            // No piece of the record covers a whole period from the chosen start day (as the EN 50160 window tells).
            if (reportCount == 0)
                ShowReportDialogWarning();
            return reportMerger.GetMergedReport();
        }

        private void RegisterReportId(StiReport report, IReportEnumerator reportEnumerator)
        {
            // The number is stored as a report variable named "Report_Number".
            report.Dictionary.Variables.Add(new StiVariable("", "Report_Number", reportEnumerator.GetReportId()));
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
            this.SuspendLayout();
            // 
            // GostReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(1444, 858);
            this.Name = "GostReportForm";
            this.Text = "GOST";
            this.ResumeLayout(false);

        }
    }
}
