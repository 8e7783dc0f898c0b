/*
 * Builds the IEEE 519 report: an async entry point runs report creation on a worker thread, which
 * stores the main record, settings and a short-circuit calculator factory in fields that the
 * page-building step then reads. The detailed pages come from the injected subreport generator.
 * The optional general section is a template filled with limits, short-circuit values and one
 * summary row per result page. The general section is added ahead of the detailed pages.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.IEEE519.Pages;
using Elsalix.PowerView.Reporting.IEEE519.Resources;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Elsalix.PowerView.Reporting.IEEE519
{
	/// <summary>
	/// Each report creation overwrites the fields below, so they hold the state of the latest call
	/// only.
	/// </summary>
	public class IEEE519ReportGenerator : IReportGenerator
	{
		StiReport _report;
		StiReport _reportMain;
		PQDataSingleRecord _rec;
		IEEE519ReportSettings _reportSettings;
		private readonly IGenerateSubreports _pageGenerator;
		private IShortCircuitCurrentCalculatorFactory _calculatorFactory;
		public PQStandard Standard { get; } = PQStandard.IEEE519;
		public IEEE519ReportGenerator(IGenerateSubreports batchPageGenerator)
		{
			_pageGenerator = batchPageGenerator;
		}

		#region Report gen


		/// <summary>
		/// The record, calculator factory and settings must be stored before GenerateReportPages
		/// runs, because it and GetTddCalculator read them from fields. Settings not of type
		/// IEEE519ReportSettings make the cast throw.
		/// </summary>
		StiReport CreateReportFor(IReportRecordProvider recordProvider, object settings)
		{
			// The resource culture is set first so texts pulled from these resources match the
			// current localization.
			IEEE519MainResources.Culture = Localization.CurrentCulture;
			_rec = recordProvider.GetMainRecord();
			_calculatorFactory = new ShortCircuitCurrentCalculatorWrapper(_rec);
			_reportSettings = (IEEE519ReportSettings)settings;
			_report = new StiReport();
			GenerateReportPages();
			return _report;
		}

		void GenerateReportPages()
		{
			// The current-harmonic limits always use the 99th percentile with weekly criteria, at
			// the configured bus voltage.
			var tddCalculator = GetTddCalculator(99, _rec);
			// The detailed subreports are produced even when the general section is left out.
			var reportPages = _pageGenerator.GenerateSubReport();
			if (_reportSettings.IncludeGeneral)
			{
				var gm = new IEEE519GlobalizationManager(IEEE519MainResources.ResourceManager.BaseName, Localization.CurrentCulture);
				_reportMain = ReportUtil.LoadReportFrom("IEEE519Main.mrt", gm);
				var infoPage = new Page1Generator(_reportMain, _rec, _reportSettings);
				infoPage.Generate();
				// The voltage limit text is registered only when the page generator has a page
				// model.
				if (_pageGenerator.PageModel != null)
				{
					_reportMain.Register(new Stimulsoft.Report.Dictionary.StiVariable("", "Thd_Limit", Localization.GetString("QTypeVoltage") + ": " + _pageGenerator.PageModel.Limit.GetCriteriaString()));
				}
				_reportMain.Register(new Stimulsoft.Report.Dictionary.StiVariable("", "CurrHarmCriteria",
					Localization.GetString("QTypeCurrent") + ": " + tddCalculator.TddCriteria.GetDescription() + ", " + tddCalculator.GetTddLimits().GetCriteriaString()));
				_reportMain.Register(new Stimulsoft.Report.Dictionary.StiVariable("", "Measurement_LoadCurrent", Localization.GetValueWithUnit(_reportSettings.ReportSettingsMaxLoadCurr, Unit.Amps)));
				// The transformer bands are hidden for both IscFixed and IscLessThan20, while the
				// short-circuit band below is hidden only for IscLessThan20.
				_reportMain.GetComponentByName("DataBandTrafoImp").Enabled = (_reportSettings.ShortCurrentType != ShortCurrentType.IscFixed) && (_reportSettings.ShortCurrentType != ShortCurrentType.IscLessThan20);
				_reportMain.GetComponentByName("DataBandTrafoCap").Enabled = (_reportSettings.ShortCurrentType != ShortCurrentType.IscFixed) && (_reportSettings.ShortCurrentType != ShortCurrentType.IscLessThan20);
				_reportMain.GetComponentByName("DataBandShortCurrent").Enabled = (_reportSettings.ShortCurrentType != ShortCurrentType.IscLessThan20);
				var cc = _calculatorFactory.GetCalculator(_reportSettings).CalculateShortCircuitCurrent();
				var iscText = Localization.GetValueWithUnit(cc, Unit.Amps);
				_reportMain.Register(new Stimulsoft.Report.Dictionary.StiVariable("", "Measurement_ShortCurrent", iscText));
				List<SummaryRow> dailyReports = new();
				List<SummaryRow> weeklyReports = new();
				foreach (var page in _pageGenerator.Results)
				{
					// Any page that is not Daily is treated as weekly.
					if (page.RecordIntervalType == ReportTypeEnum.Daily)
					{
						string dailyTo95 = IEEE519MainResources.VeryShortTime;
						var row = new SummaryRow(Localization.GetLongDateTimeWithoutMs(page.StartDate) + " - " + Localization.GetLongDateTimeWithoutMs(page.EndDate), page.OrderNo, page.StartDate.Ticks);
						// Interval is taken as seconds and truncated to a whole number, so 600.9
						// becomes a 10-minute duration.
						_reportMain.Register(new Stimulsoft.Report.Dictionary.StiVariable("", "DailySummary", IEEE519MainResources.DailySummary + ", " + dailyTo95 + " " + Localization.GetDurationShort(new TimeSpan(0, 0, 0, (int)page.Interval)) + ", " + Localization.GetValueWithUnitNoZeros(page.Percentile, Unit.Percent)));
						row.Name += Localization.GetQuantityType(page.QType) + "\n";
						row.State = HtmlHelper.ColoredStatusString(page.Passed);
						dailyReports.Add(row);
					}
					else
					{
						string weeklyTo99 = IEEE519MainResources.ShortTime;
						var from = page.StartDate.Ticks;
						// A 99th-percentile weekly row gets its start ticks raised by one, so its
						// key stays one tick above that of a row from the same start date.
						if (page.Percentile == 99)
						{
							from++;
						}
						var row = new SummaryRow(Localization.GetLongDateTimeWithoutMs(page.StartDate) + " - " + Localization.GetLongDateTimeWithoutMs(page.EndDate) + ", " + Localization.GetValueWithUnitNoZeros(page.Percentile, Unit.Percent), page.OrderNo, from);
						_reportMain.Register(new Stimulsoft.Report.Dictionary.StiVariable("", "WeeklySummary", IEEE519MainResources.WeeklySummary + ", " + weeklyTo99 + " " + Localization.GetDurationShort(new TimeSpan(0, 0, 0, (int)page.Interval))));
						row.Name += Localization.GetQuantityType(page.QType) + "\n";
						row.State = HtmlHelper.ColoredStatusString(page.Passed);
						weeklyReports.Add(row);
					}
				}
				_reportMain.Register("WeeklySummaryRow", weeklyReports);
				_reportMain.Register("DailySummaryRow", dailyReports);
				ReportContactsProvider cs = new(_reportSettings);
				var items = cs.GetVariables();
				_reportMain.Register(items);
				_report.SubReports.Add(_reportMain);
			}
			// These pages are appended after the general section, so that section, when present,
			// comes first.
			_report.SubReports.AddRange(reportPages.SubReports);
		}

		/// <summary>
		/// The short-circuit calculator is chosen from the stored settings, which also supply the
		/// load current and the flagged-event and interruption options.
		/// </summary>
		private Ieee519TddCalculator GetTddCalculator(double percentile, PQDataSingleRecord rec)
		{
			IShortCircuitCurrent sc = _calculatorFactory.GetCalculator(_reportSettings);
			return new Ieee519TddCalculator(new TddCriteriaProvider().GetTddCriteria(Standard, percentile, ReportTypeEnum.Weekly, _reportSettings.ReportSettingsBusVoltage), sc, _reportSettings.ReportSettingsMaxLoadCurr,
				rec, _reportSettings.ReportSettingsIncludeFlaggedEvents, _reportSettings.ReportSettingsIncludeInterrupts);
		}

		#endregion
		/// <summary>
		/// Uses grouping and two fixed decimals with the current culture's separators, so under an
		/// English culture 1234.5 becomes "1,234.50".
		/// </summary>
		public static string DoubleToString(double value)
		{
			return value.ToString("#,##0.00");
		}

        public Task<StiReport> CreateReportAsync(IReportRecordProvider recordProvider, object settings)
        {
            // The whole creation runs on the thread pool, and any exception from it surfaces
            // through the returned task.
            return Task.Run(() =>
            {
                return CreateReportFor(recordProvider, settings);
            });
        }
    }
}
