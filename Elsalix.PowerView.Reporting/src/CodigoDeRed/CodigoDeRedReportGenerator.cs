/*
 * Builds a Stimulsoft report for the CodigoDeRed power-quality standard from the records a record
 * provider supplies. A 5-minute and a 10-minute split record are built in parallel. Each is
 * wrapped in a cached intervals provider, and its quality results are computed on background
 * tasks. Pages are registered in sequence, and those that judge compliance return requirement rows
 * that feed a final requirements page.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.VoltageQuality;
using Elsalix.PowerView.PQ.VoltageQuality.CodigoDeRed;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.CodigoDeRed.Logic;
using Elsalix.PowerView.Reporting.CodigoDeRed.Pages;
using Elsalix.PowerView.Reporting.CodigoDeRed.Resources;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System.Threading.Tasks;

namespace Elsalix.PowerView.Reporting.CodigoDeRed
{
	public class CodigoDeRedReportGenerator : IReportGenerator
	{
		private readonly ReportImageCreator _reportImageCreator = new ReportImageCreator(new ImageProcessor());

        private async Task<StiReport> CreateReportFor(IReportRecordProvider recordProvider, object actualSettings)
        {
            // Settings of any other type make this cast throw InvalidCastException, which faults
            // the task returned by CreateReportAsync.
            var settings = (CodigoDeRedReportSettings)actualSettings;
			// This is a static property, so the culture set here is shared by every report built
			// in the process.
			CodigoDeRedResources.Culture = Localization.CurrentCulture;
			var mainRecordTask = Task.Run(() => new CodigoDeRed5MinSplitRecordProvider(recordProvider, settings).GetSplitRecord());
			var record10MinTask = Task.Run(() => new CodigoDeRed10MinSplitRecordProvider(recordProvider, settings).GetSplitRecord());
			// WhenAll returns results in argument order, so index 0 is the 5-minute record and
			// index 1 is the 10-minute record.
			var mainSplitRecords10Min = await Task.WhenAll(mainRecordTask, record10MinTask).ConfigureAwait(false);
			var mainRecord = mainSplitRecords10Min[0];
			var splitRecord10Min = mainSplitRecords10Min[1];
			var globalizationManager = new CODIGODEREDGlobalizationManager(CODIGO_DE_REDResources.ResourceManager.BaseName, Localization.CurrentCulture);
			StiReport report = ReportUtil.LoadReportFrom(Standard, globalizationManager);
			var flagChecker = new CodigoDeRedFlagCheckerFactory(mainRecord, new CodigoDeRedApplicableFlagCodes(mainRecord.GetPhaseWiring()));
			// Both checkers take their applicable flag codes from the 5-minute record's phase
			// wiring.
			var flagChecker10Min = new CodigoDeRedFlagCheckerFactory(splitRecord10Min, new CodigoDeRedApplicableFlagCodes(mainRecord.GetPhaseWiring()));
			var analysisSettings = GetAnalysisSettings(settings);
			// One criteria object serves both the 5-minute and the 10-minute calculations.
			IPQCriteriaProvider criteria = new CodigoDeRedCriteriaProvider().GetDefault(analysisSettings, mainRecord);
			criteria.Settings.NominalVoltage = settings.GetNominalVoltage();
			// The flag checker's argument is true only for FlagData.Interrupts, and the provider's
			// last argument is true only for FlagData.All.
			var intervals = new IntervalsProviderCache(
				new CodigoDeRedIntervalsProvider(mainRecord, criteria, flagChecker.Get(settings.IncludeFlagData == CodigoDeRedReportSettings.FlagData.Interrupts), new CodigoDeRedPhaseType(mainRecord), settings.IncludeFlagData == CodigoDeRedReportSettings.FlagData.All)
			);

			var intervals10Min = new IntervalsProviderCache(
				new CodigoDeRedIntervalsProvider(splitRecord10Min, criteria, flagChecker10Min.Get(settings.IncludeFlagData == CodigoDeRedReportSettings.FlagData.Interrupts), new CodigoDeRedPhaseType(mainRecord), settings.IncludeFlagData == CodigoDeRedReportSettings.FlagData.All)
			);

			// Both calculations start here and run while the main and common pages register. Each
			// is awaited just before the first page that needs its results.
			var resultsTask = Task.Run(() => new CodigoDeRedQualityCalculator(intervals, criteria).CalculateResults());
			var results10MinTask = Task.Run(() => new CodigoDeRedQualityCalculator(intervals10Min, criteria).CalculateResults());

			// Each page gets the interval duration of the record its intervals come from, so the
			// unbalance pages receive the 10-minute value.
			double intervalDuration = mainRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
			double intervalDuration10Min = splitRecord10Min.PQRecordProperties.ActualSettingsUsed.IntervalDuration;

			var requirements = new RequirementsPageRowsContainer();

			new MainPage(report, mainRecord, settings).Register();
			new CommonPages(report).Register();

			var results = await resultsTask;
			var voltagePage = new VoltagePage(report, intervals, criteria, results, settings, intervalDuration);
			voltagePage.Register();
			requirements.AddRange(voltagePage.GetRequirements());

			new CurrentPage(report, intervals, settings).Register();
			new MaximumDemandPage(report, intervals, settings).Register();

			var frequencyPage = new FrequencyPage(report, intervals, criteria, settings, results, intervalDuration);
			frequencyPage.Register();
			requirements.AddRange(frequencyPage.GetRequirements());

			var powerFactorPage = new PowerFactorPage(report, intervals, criteria, results, settings, intervalDuration);
			powerFactorPage.Register();
			requirements.AddRange(powerFactorPage.GetRequirements());

			// Only the two unbalance pages use the 10-minute intervals and results.
			var results10Min = await results10MinTask;

			var currentUnbalancePage = new CurrentUnbalancePage(report, intervals10Min, criteria, settings, results10Min, intervalDuration10Min);
			currentUnbalancePage.Register();
			requirements.AddRange(currentUnbalancePage.GetRequirements());

			var voltageUnbalancePage = new VoltageUnbalancePage(report, settings, criteria, intervals10Min, results10Min, intervalDuration10Min);
			voltageUnbalancePage.Register();
			requirements.AddRange(voltageUnbalancePage.GetRequirements());

			// Flicker uses the 5-minute intervals and results, and takes no interval duration.
			var flickerPage = new FlickerPage(report, intervals, criteria, results, settings);
			flickerPage.Register();
			requirements.AddRange(flickerPage.GetRequirements());

			// This page splits the whole record into 10-minute intervals itself (the 5-minute record
			// holds no harmonics) and does not use the interval providers or the criteria.
			var currentHarmonicsPage = new CurrentHarmonicsTddPage(report, recordProvider.GetMainRecord(), settings);
			currentHarmonicsPage.Register();
			requirements.AddRange(currentHarmonicsPage.GetRequirements());

			// This page is registered last so it receives the rows of every page that adds
			// requirements.
			var requirementsPage = new RequirementsPage(report, settings, requirements, mainRecord.GetNominalVoltage());
			requirementsPage.Register();

			_reportImageCreator.AddPictures(report, settings.SitePictures);
			return report;
		}

		/// <summary>
		/// Only NominalVoltage is filled in, and it comes from the report settings.
		/// </summary>
		private AnalysisSettings GetAnalysisSettings(CodigoDeRedReportSettings settings)
		{
			return new AnalysisSettings() { NominalVoltage = settings.GetNominalVoltage() };
		}

		/// <summary>
		/// LoadReportFrom uses this value to pick the report template.
		/// </summary>
		public PQStandard Standard => PQStandard.CodigoDeRed;

		public Task<StiReport> CreateReportAsync(IReportRecordProvider recordProvider, object settings)
        {
            // Task.Run makes the synchronous start of CreateReportFor, including the cast and the
            // culture change, run on the thread pool and not on the caller's thread.
            return Task.Run(async () => await CreateReportFor(recordProvider, settings));
        }
    }
}
