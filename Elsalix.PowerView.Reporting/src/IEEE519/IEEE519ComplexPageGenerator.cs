/*
 * Builds the IEEE 519 report for long recordings. A week slice of the record is summarized by the
 * simple generator, and per-day voltage and current pages are added when daily reports are
 * requested. GenerateSubReport resets Results and PageModel on every call, so read them only after
 * it returns. Day slices are rendered in parallel and then collected in split order.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.IEEE519.Pages;
using Elsalix.PowerView.Reporting.Resources;
using Elsalix.PowerView.Reporting.IEEE519.Resources;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Interfaces;
using Stimulsoft.Report;
using System.Threading.Tasks;

namespace Elsalix.PowerView.Reporting.IEEE519
{
	public class IEEE519ComplexPageGenerator : IGenerateSubreports
	{
		private readonly IGeneralRecordSplitterFactory _splitterFactory;
		private readonly PQDataSingleRecord _rec;
		private readonly IEEE519ReportSettings _reportSettings;
		private readonly IShortCircuitCurrentCalculatorFactory _calculatorFactory;
		private IGenerateSubreports _pageGenerator;

		public Page1Model PageModel
		{
			get; private set;
		}

		public IList<Result> Results { get; private set; }

		public IEEE519ComplexPageGenerator(IGeneralRecordSplitterFactory splitterFactory, PQDataSingleRecord rec,
			IEEE519ReportSettings reportSettings, IShortCircuitCurrentCalculatorFactory calculatorFactory)
		{
			_splitterFactory = splitterFactory;
			_rec = rec;
			_reportSettings = reportSettings;
			_calculatorFactory = calculatorFactory;
		}

		public StiReport GenerateSubReport()
		{
			Results = new List<Result>();
			var baseReport = new StiReport();
			var splitSettings = new SplitRecordSettingsAdapter(_reportSettings);
			// One splitter, built from the settings' start weekday, serves both the week slice and
			// the day split.
			var splitter = _splitterFactory.Get<ISupportStartWeekDay>(splitSettings);
			// Passes 10 minutes to GetRecord, so the simple generator reports on this single slice
			// rather than on the whole recording.
			var weekRecord = splitter.GetRecord(_rec, System.TimeSpan.FromMinutes(10));
			_pageGenerator = new IEEE519SimplePageGenerator(_splitterFactory, weekRecord, _reportSettings, _calculatorFactory);
			// This must be set before the parallel loop, because every GeneratePages call hands
			// this shared model to Page2Generator.
			PageModel = new Page1Model(_reportSettings.ReportSettingsBusVoltage, ReportTypeEnum.Daily);
			var report = _pageGenerator.GenerateSubReport();
			Results.AddRange(_pageGenerator.Results);
			baseReport.SubReports.AddRange(report.SubReports);
			if (_reportSettings.IncludeDailyReports)
			{
				//do not use weeekSplit as the week split can be more than 24 hours and then this hourly report will 
				//not generate as intended
				var hourRecords = splitter.GetRecordsSplit(_rec, System.TimeSpan.FromDays(1) );
				// There is one slot per day, and each parallel worker writes only its own index,
				// which keeps the output in day order whichever task finishes first.
				var tuples = new (StiReport report, IEnumerable<Result> results)[hourRecords.Count()];
				Parallel.ForEach(hourRecords, (rec, state, index) =>
				{
					tuples[index] = GeneratePages(rec);
				});

				// Merging runs after the loop on this thread, so the shared report and Results are
				// written only from here.
				tuples.ForEach(x => baseReport.SubReports.AddRange(x.report.SubReports));
				tuples.ForEach(x => Results.AddRange(x.results));
			}
			return baseReport;
		}

		private (StiReport report, IEnumerable<Result> results) GeneratePages(PQDataSingleRecord rec)
		{
			var results = new List<Result>();
			var report = new StiReport();
			if (_reportSettings.IncludeVoltHarmAndThd95)
			{
				var globalizationManager = new IEEE519GlobalizationManager(IEEE519VoltageResources.ResourceManager.BaseName, Presentation.Localization.CurrentCulture);
				var voltageReport = ReportUtil.LoadReportFrom("IEEE519Voltage.mrt", globalizationManager);
				// Both pages are passed 99d and ReportTypeEnum.Daily.
				var pageGenerator = new Page2Generator(voltageReport, rec, _reportSettings, 99d, PageModel, ReportTypeEnum.Daily);
				pageGenerator.Generate();
				results.AddRange(pageGenerator.Results);
				report.SubReports.Add(voltageReport);
			}

			if (_reportSettings.IncludeCurrHarmAndTdd99)
			{
				// The current page also takes a short-circuit calculator built from the settings,
				// the 519-2014 standard and the IEEE 519 pass/fail strings.
				var calculator = _calculatorFactory.GetCalculator(_reportSettings);
				var globalizationManager = new IEEE519GlobalizationManager(IEEE519CurrentResources.ResourceManager.BaseName, Presentation.Localization.CurrentCulture);
				var currentReport = ReportUtil.LoadReportFrom("IEEE519Current.mrt", globalizationManager);
				var pageGenerator = new Page3Generator(currentReport, rec, _reportSettings, 99d,
					ReportTypeEnum.Daily, PQ.PQStandard.Standard519_2014, calculator, new IEEE519PassFailString());
				pageGenerator.Generate();
				results.AddRange(pageGenerator.Results);
				report.SubReports.Add(currentReport);
			}
			// With both page flags off, the day contributes an empty report and no results.
			return (report, results);
		}
	}
}
