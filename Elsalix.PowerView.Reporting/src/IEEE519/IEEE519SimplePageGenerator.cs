/*
 * Builds a weekly IEEE 519 report by splitting the record into seven-day pieces and, for each
 * piece, appending up to three subreports chosen by the settings: voltage harmonics and THD at the
 * 95th percentile, current harmonics at the 95th, and current harmonics at the 99th. Each page
 * generator fills a freshly loaded template, and its Result entries accumulate in Results.
 * PageModel and Results only hold data after GenerateSubReport has run, and each call replaces
 * both.
 */
namespace Elsalix.PowerView.Reporting.IEEE519
{
    using System;
    using System.Collections.Generic;

    using global::Elsalix.PowerView.PQ;
    using global::Elsalix.PowerView.Presentation;
    using global::Elsalix.PowerView.Reporting.Common;
    using global::Elsalix.PowerView.Reporting.Common.Interfaces;
    using global::Elsalix.PowerView.Reporting.IEEE519.Pages;
    using global::Elsalix.PowerView.Reporting.IEEE519.Resources;
    using global::Elsalix.PowerView.V3.Common.Interfaces;

    using Stimulsoft.Report;

    public class IEEE519SimplePageGenerator : IGenerateSubreports
    {
        private readonly IGeneralRecordSplitterFactory _splitterFactory;
        private readonly PQDataSingleRecord _record;
        private readonly IEEE519ReportSettings _reportSettings;
        private readonly IShortCircuitCurrentCalculatorFactory _calculatorFactory;

        public Page1Model PageModel { get; private set; }

        public IList<Result> Results { get; private set; }

        public IEEE519SimplePageGenerator(
            IGeneralRecordSplitterFactory splitterFactory,
            PQDataSingleRecord rec,
            IEEE519ReportSettings reportSettings,
            IShortCircuitCurrentCalculatorFactory calculatorFactory)
        {
            this._splitterFactory = splitterFactory;
            this._record = rec;
            this._reportSettings = reportSettings;
            this._calculatorFactory = calculatorFactory;
        }

        public StiReport GenerateSubReport()
        {
            // Replaced on each call, so Results reflects only the latest generation.
            this.Results = new List<Result>();
            StiReport subReport = new StiReport();

            var settings = new SplitRecordSettingsAdapter(this._reportSettings);
            // The splitter is requested with start-weekday support, so piece boundaries follow the
            // week start configured in the settings.
            var recordsAfterSplit = this._splitterFactory.Get<ISupportStartWeekDay>(settings).GetRecordsSplit(this._record, TimeSpan.FromDays(7));
            // One Page1Model serves every piece and is handed to each voltage page.
            this.PageModel = new Page1Model(this._reportSettings.ReportSettingsBusVoltage, ReportTypeEnum.Weekly);
            foreach (var rAfterSplit in recordsAfterSplit)
            {
                // A calculator per piece, shared by both current pages of that piece.
                var shortCircuitCalculator = this._calculatorFactory.GetCalculator(this._reportSettings);
                // Per piece, pages are added in this order: voltage, current at 95th, current at
                // 99th percentile; each is optional.
                if (this._reportSettings.IncludeVoltHarmAndThd95)
                {
                    var iEEE519Voltage = new IEEE519GlobalizationManager(IEEE519VoltageResources.ResourceManager.BaseName, Localization.CurrentCulture);
                    var pageVoltage = ReportUtil.LoadReportFrom("IEEE519Voltage.mrt", iEEE519Voltage);

                    var p2Generator = new Page2Generator(pageVoltage, rAfterSplit, this._reportSettings, 95.0, this.PageModel, ReportTypeEnum.Weekly);
                    p2Generator.Generate();
                    this.Results.AddRange(p2Generator.Results);
                    subReport.SubReports.Add(pageVoltage);
                }

                if (this._reportSettings.IncludeCurrHarmAndThd95)
                {
                    var iEEE519Current = new IEEE519GlobalizationManager(IEEE519CurrentResources.ResourceManager.BaseName, Localization.CurrentCulture);
                    var pageCurrent = ReportUtil.LoadReportFrom("IEEE519Current.mrt", iEEE519Current);

                    var p3Generator = new Page3Generator(pageCurrent, rAfterSplit, this._reportSettings, 95.0, ReportTypeEnum.Weekly, PQStandard.Standard519_2014, shortCircuitCalculator, new IEEE519PassFailString());
                    p3Generator.Generate();
                    this.Results.AddRange(p3Generator.Results);
                    subReport.SubReports.Add(pageCurrent);
                }

                // The current template is loaded again for this page, which differs from the
                // 95th-percentile page only in its percentile argument.
                if (this._reportSettings.IncludeCurrHarmAndTdd99)
                {
                    var iEEE519Current = new IEEE519GlobalizationManager(IEEE519CurrentResources.ResourceManager.BaseName, Localization.CurrentCulture);
                    var pageCurrent = ReportUtil.LoadReportFrom("IEEE519Current.mrt", iEEE519Current);

                    var p3Generator = new Page3Generator(pageCurrent, rAfterSplit, this._reportSettings, 99.0, ReportTypeEnum.Weekly, PQStandard.Standard519_2014, shortCircuitCalculator, new IEEE519PassFailString());
                    p3Generator.Generate();
                    this.Results.AddRange(p3Generator.Results);
                    subReport.SubReports.Add(pageCurrent);
                }
            }

            return subReport;
        }
    }
}
