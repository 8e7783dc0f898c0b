/*
 * Builds the harmonics and TDD section as a subreport and reports whether it passed. Register
 * first splits the record into 10-minute groups. It then runs Page3Generator over a freshly loaded
 * localized subreport, attaches that subreport to the main report and stores one requirement row.
 * The row holds the combined pass flag of the generator's results. GetRequirements hands back that
 * stored list, so it is empty until Register has run with the page enabled.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.CodigoDeRed.Resources;
using Elsalix.PowerView.Reporting.CodigoDeRed.Rows;
using Elsalix.PowerView.Reporting.Korean;
using Elsalix.PowerView.Reporting.IEEE519;
using Elsalix.PowerView.Reporting.IEEE519.Pages;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
    internal class CurrentHarmonicsTddPage : IReportPage, IReportRequirements
    {
        private readonly StiReport _report;
        private readonly PQDataSingleRecord _rec;
        private readonly CodigoDeRedReportSettings _settings;
        private readonly ReportRequirementRowFactory _reportRequirementRowFactory = new ReportRequirementRowFactory();
        private readonly System.Collections.Generic.List<ReportRequirementRow> _requirements = new System.Collections.Generic.List<ReportRequirementRow>();

        private const PQStandard Standard = PQStandard.IEEE519;

        public CurrentHarmonicsTddPage(IStiReport report, PQDataSingleRecord rec, CodigoDeRedReportSettings settings)
        {
            // The cast throws InvalidCastException if the supplied IStiReport is not a StiReport.
            _report = (StiReport)report;
            _rec = rec;
            _settings = settings;
        }

        public bool IsApplicable => _settings.IncludeHarmonicsAndTddPage;

        public void Register()
        {
            // When the page is off, nothing is disabled here; Register simply adds no subreport
            // and no requirement row.
            if (!IsApplicable) return;

            var factory = new GroupedBatchIndexProviderFactory(new GroupingFunctionProvider());
            var splitter = new GeneralRecordSplitter(new Ieee519ApplicableChannels(), factory, StartDay.FirstWeekDay, true, true);

            // The split uses a fixed 10-minute TimeSpan, independent of the record's own interval
            // setting.
            var recordSplit = splitter.GetRecord(_rec, TimeSpan.FromMinutes(10));

            var ieee519Localization = new CODIGODEREDCURRENTSUBREPORTGlobalizationManager(CODIGO_DE_RED_CURRENT_SUBREPORTResources.ResourceManager.BaseName, PowerView.Presentation.Localization.CurrentCulture);

            // Starts true and is AND-ed once below, so the outcome is decided entirely by the
            // generator's results.
            bool allRequirementsPassed = true;

            var calculator = new ShortCircuitCurrentCalculatorWrapper(PQ.PhaseType.ThreePhase).GetCalculator(_settings);
            var passFailString = new CodigoDeRedPassFailString();

            // The subreport must be loaded with the localization manager before Generate fills it,
            // and it is only attached afterwards.
            var subReport = ReportUtil.LoadReportFrom("CODIGO_DE_RED_CURRENT_SUBREPORT.mrt", ieee519Localization);
            var page3Generator = new Page3Generator(subReport, recordSplit, _settings, 95, ReportTypeEnum.Weekly, Standard, calculator, passFailString);
            page3Generator.Generate();
            _report.SubReports.Add(subReport);
            
            // All returns true on an empty sequence, so a generator with no results yields a
            // passing row.
            allRequirementsPassed &= page3Generator.Results.All(x => x.Passed);

            // Each call to Register appends another row, so calling it twice leaves two rows in
            // the list.
            _requirements.Add(_reportRequirementRowFactory.Build(allRequirementsPassed, 9));
        }

        public System.Collections.Generic.IEnumerable<ReportRequirementRow> GetRequirements()
        {
            return _requirements;
        }
    }
}
