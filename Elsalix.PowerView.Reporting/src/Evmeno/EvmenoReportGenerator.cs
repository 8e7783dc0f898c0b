/*
 * Builds the report in one pass. It loads the template, adds the introduction variables and
 * computes EvmenoCriteriaResults once. It then walks the sections in a fixed order: each section
 * switches its page on or off, and if the page is on, a fresh controller turns the shared results
 * into a model, variables and data sources. As a side effect, the voltage section stores its
 * per-phase results on the generator.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Elsalix.PowerView.Reporting.Evmeno.Resources;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    /// <summary>
    /// Assembles the Evmeno report of the main record: the template, its texts from OSResource, the
    /// variables of the introduction page (MainPageController) and, for each section the report
    /// criteria include, the variables and faulty-interval tables of its page controller (voltage,
    /// frequency 15 min, frequency 1 min, daily frequency, flicker, harmonics, interruptions) over
    /// the record's EvmenoCriteriaResults. Without criteria, the defaults of the record's nominal
    /// voltage and frequency apply.
    /// </summary>
    public class EvmenoReportGenerator : IReportGenerator
    {
        /// <summary>
        /// The voltage results of the last report's voltage page (Page1Controller), one per phase.
        /// </summary>
        public IEnumerable<PQCriteriaResult> VoltageCriteriaResults { get; private set; } = Enumerable.Empty<PQCriteriaResult>();

        /// <summary>
        /// The work runs on the thread pool. Settings that are not a ReportCriteria arrive as null,
        /// so the defaults are used.
        /// </summary>
        public Task<StiReport> CreateReportAsync(IReportRecordProvider recordProvider, object settings)
        {
            return Task.Run(() => CreateReport(recordProvider.GetMainRecord(), settings as ReportCriteria));
        }

        public static ReportCriteria GetDefaultCriteria(PQDataSingleRecord rec)
        {
            // Nominal voltage and frequency are narrowed to float for the criteria. Every other
            // criterion keeps the value the ReportCriteria constructor gives it.
            var criteria = new ReportCriteria((float)rec.GetNominalVoltage());
            criteria.NominalFrequency = (float)rec.PQRecordProperties.ActualSettingsUsed.NominalFrequency;
            return criteria;
        }

        public StiReport CreateReport(PQDataSingleRecord rec, ReportCriteria criteria)
        {
            var props = rec.PQRecordProperties;
            if (criteria == null)
                criteria = GetDefaultCriteria(rec);
            CultureInfo culture = Localization.CurrentCulture;
            var report = ReportUtil.LoadReportFrom(PQStandard.EVMENO, new EvmenoGlobalizationManager(OSResource.ResourceManager.BaseName, culture));
            // Every section appends to this one variables collection, after the introduction's
            // variables.
            var variables = report.Dictionary.Variables;
            variables.AddRange(MainPageController.GetVariables(props, criteria));

            // Computed once and shared by every section's controller.
            var results = new EvmenoCriteriaResults(rec, criteria);
            var wiring = rec.GetPhaseWiring();

            // Each page's Enabled flag is set from its criterion before the section runs. A
            // skipped section therefore leaves its page hidden and registers no data.
            report.Pages["VoltagePage"].Enabled = criteria.IncludeVoltage;
            if (criteria.IncludeVoltage)
            {
                var controller = new Page3.Page1Controller(wiring);
                var model = controller.GetModel(results, criteria);
                variables.AddRange(controller.GetVariables(model));
                // ToList materializes the sequence here, on the worker thread, before the report
                // reads it.
                report.RegData("VoltageFaults", model.FaultyIntervalModels.ToList());
                // Set only when the voltage page is included. Otherwise the property keeps the
                // value from an earlier report, or stays empty on the first report.
                VoltageCriteriaResults = controller.VoltageCriteriaResults;
            }

            report.Pages["Frequency15Page"].Enabled = criteria.IncludeFreq15Min;
            if (criteria.IncludeFreq15Min)
            {
                var controller = new Page4.Page4Controller(wiring);
                var model = controller.GetModel(results, criteria);
                variables.AddRange(controller.GetVariables(model, criteria));
                report.RegData("Frequency15Faults", model.FaultyIntervals.ToList());
            }

            report.Pages["Frequency1Page"].Enabled = criteria.IncludeFreq1Min;
            if (criteria.IncludeFreq1Min)
            {
                var controller = new Page5.Page5Controller(wiring);
                // The one-minute frequency page gets variables only and registers no data source.
                variables.AddRange(controller.GetVariables(controller.GetModel(results, criteria), criteria));
            }

            report.Pages["FrequencyDailyPage"].Enabled = criteria.IncludeFDaily;
            if (criteria.IncludeFDaily)
            {
                var controller = new Page6.Page6Controller(wiring);
                var model = controller.GetModel(results, criteria);
                // Daily frequency, flicker and harmonics also pass the shared results to
                // GetVariables, besides the model and criteria.
                variables.AddRange(controller.GetVariables(model, criteria, results));
                report.RegData("FrequencyDailyFaults", model.FaultyIntervals.ToList());
            }

            report.Pages["FlickerPage"].Enabled = criteria.IncludeFlickerSeverity;
            if (criteria.IncludeFlickerSeverity)
            {
                var controller = new Page7.Page7Controller(wiring);
                var model = controller.GetModel(results, criteria);
                variables.AddRange(controller.GetVariables(model, criteria, results));
                report.RegData("FlickerFaults", model.FaultyIntervals.ToList());
            }

            report.Pages["HarmonicsPage"].Enabled = criteria.IncludeHarmonics;
            if (criteria.IncludeHarmonics)
            {
                var controller = new Page8.Page8Controller(wiring);
                var model = controller.GetModel(results, criteria);
                variables.AddRange(controller.GetVariables(model, criteria, results));
                // Harmonics registers two tables: the requirement rows and the faults.
                report.RegData("HarmonicsRequirements", model.Requirements.ToList());
                report.RegData("HarmonicsFaults", model.Faults.ToList());
            }

            report.Pages["InterruptsPage"].Enabled = criteria.IncludeInterrupts;
            if (criteria.IncludeInterrupts)
            {
                var controller = new Page9.Page9Controller(wiring);
                var model = controller.GetModel(results, criteria);
                variables.AddRange(controller.GetVariables(model, criteria));
                report.RegData("InterruptsFaults", model.Faults.ToList());
            }
            // The report is returned without being rendered here.
            return report;
        }
    }
}
