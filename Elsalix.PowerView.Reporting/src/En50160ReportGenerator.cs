/*
 * Builds an EN 50160 power-quality report from one recorded measurement and returns it as a
 * Stimulsoft report. CreateReportFor picks the criteria (stored or default) and computes pass/fail
 * results against the record's intervals. It then loads the embedded template and hands everything
 * to FillReport. FillReport turns results and criteria into named report variables, harmonic row
 * collections, trend-chart series and an event-curve image. The per-quantity compliance verdicts
 * live in the _passed field: FillReport resets it, UpdateConclusion changes it while earlier
 * variable sequences are enumerated, and GetRecordProperties reads it last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Log = Elsalix.PowerView.Common.Log;
using DictionaryExt = Elsalix.PowerView.Common.DictionaryExt;
namespace Elsalix.PowerView.Reporting
{
	/// <summary>
	/// The object of this class represents a PQF-recorded file and is
	/// able to generate PDF report in EN 50160 format from it
	/// </summary>
	internal class En50160ReportGenerator : IReportGenerator
	{
		/// <summary>
		/// Generates report, filled with measured data from supplied record.
		/// </summary>
		/// <returns>Report descriptor that can be used for rendering to PDF,
		/// printing or display on screen.</returns>
		public StiReport CreateReportFor(PQDataSingleRecord rec, object settingsObj)
		{
			// A missing or wrongly typed settings object falls back to default settings, so the
			// rest of the method never sees null settings.
			EN50160ReportSettings settings = (settingsObj as EN50160ReportSettings)
				?? new EN50160ReportSettings();

			Log.WriteLine(this, "Loading criteria list");
			IPQCriteriaProvider criteriaProvider = GetCriteriaProvider(rec, settings);

			// The same intervals provider feeds both the quality calculation and the event tables
			// in FillReport, so both work on one view of the record.
			FullIntervalsProvider intervalsProvider =
				new FullIntervalsProvider(rec, criteriaProvider);

			Log.WriteLine(this, "Calculating quality results");
			IPQAnalysisResults results = GetAnalysisResults(
				rec, criteriaProvider, intervalsProvider, settings);

			Log.WriteLine(this, "Loading template");
			// Switches report editing on before the template loads, so FillReport can add series,
			// strips and images to the loaded components.
			EmbeddedHelper.GlobalMakeReportEditable(true);

			var glMgr = new EN50160GlobalizationManager(
				EN50160Resources.ResourceManager.BaseName,
				Localization.CurrentCulture);

			var report = EmbeddedHelper.LoadReportFrom(
				"EN50160.mrt", glMgr);

			Log.WriteLine(this, "Inserting values into placeholders");
			FillReport(report, rec, criteriaProvider, intervalsProvider,
				results, settings);

			return report;
		}

		/// <summary>
		/// The order of steps matters: _passed is reset first, then updated while the quantity and
		/// harmonic placeholders are built. The record properties, which read _passed to render the
		/// compliance verdicts, are added last.
		/// </summary>
		private StiReport FillReport(StiReport report, PQDataSingleRecord rec,
			IPQCriteriaProvider criteriaProvider, IIntervalsProvider intervalsProvider,
			IPQAnalysisResults results, EN50160ReportSettings settings)
		{
			// Clears verdicts left from an earlier report built by this same instance; without it
			// a Failed from a previous record would stick.
			ResetPassFailForAllQuantities();

			// Order results and criteria by quantity
			var criteriaDict = GetQTypeDictionary(criteriaProvider.List
				.Where(c => !c.QuantityInfo.IsEvent),
				c => c.QuantityInfo.QuantityType);
			// Events are left out of both dictionaries; they are reported through the event tables
			// built from the intervals provider instead.
			var resultsDict = GetQTypeDictionary(results.Results
				.Where(c => !c.QuantityInfo.IsEvent), r => r.QuantityInfo.QuantityType);

			AddReportVariables(report, GetPlaceholderValues(rec, resultsDict, criteriaDict));

			AddReportVariables(report, GetEventPlaceholderValues(
				rec, intervalsProvider, resultsDict, criteriaDict));

			report.RegData("HarmonicRow", new EN50160HarmonicRowCollection(GetHarmonicsOrInterharmonics(
				rec, resultsDict, criteriaDict, QuantityType.Harmonics)));

			report.RegData("InterHarmonicRow", new EN50160HarmonicRowCollection(GetHarmonicsOrInterharmonics(
				rec, resultsDict, criteriaDict, QuantityType.Interharmonic)));

			AddTrendCharts(report, rec);
			AddEventCharts(report, rec, settings);

			AddReportVariables(report, GetRecordProperties(rec,
				criteriaProvider, intervalsProvider, settings));

			return report;
		}

		/// <summary>
		/// Only these eight quantities get a compliance verdict. UpdateConclusion indexes this
		/// dictionary directly, so every quantity passed to it must be one of these keys.
		/// </summary>
		private void ResetPassFailForAllQuantities()
		{
			_passed = new Dictionary<PQ.QuantityType, ResultType>()
			{
				{ QuantityType.VoltageNominal, ResultType.NotMeasured },
				{ QuantityType.VoltageLine, ResultType.NotMeasured },
				{ QuantityType.Frequency, ResultType.NotMeasured },
				{ QuantityType.THDVoltage, ResultType.NotMeasured },
				{ QuantityType.Harmonics, ResultType.NotMeasured },
				{ QuantityType.Interharmonic, ResultType.NotMeasured },
				{ QuantityType.UnbalanceVoltage, ResultType.NotMeasured },
				{ QuantityType.Signaling, ResultType.NotMeasured },
			};
		}

		/// <summary>
		/// Always defines IticCbemaGraphTitle, as an empty string when no graph is wanted, so the
		/// template can always resolve it. The image is drawn only if the template has an
		/// EventChart component.
		/// </summary>
		private void AddEventCharts(StiReport report, PQDataSingleRecord rec, EN50160ReportSettings settings)
		{
			string curveName = "";
			if (settings.IncludeEventGraph != EN50160ReportSettings.EventGraphType.None) {
				// The localization key is built from the enum name, e.g. "ViewNameChart" + "CBEMA"
				// + "Curve"; each graph type needs a matching resource string.
				curveName = Localization.GetString("ViewNameChart"
					+ settings.IncludeEventGraph.ToString()
					+ "Curve");
			}

			report.Dictionary.Variables.Add(
				new StiVariable("", "IticCbemaGraphTitle", curveName));

			if (settings.IncludeEventGraph == EN50160ReportSettings.EventGraphType.None) {
				return;
			}
			var chartType = settings.IncludeEventGraph;
			StiImage chart =
				(StiImage) report.GetComponentByName("EventChart");

			if (chart == null) {
				Log.WriteLine("Warning! Report does not contain the event chart");
				return;
			}

			// CBEMA selects the CBEMA limits; every other non-None graph type gets the ITIC
			// limits.
			IEventCurveLimits limits =
				(chartType == (EN50160ReportSettings.EventGraphType.CBEMA)) ?
				(IEventCurveLimits) new CBEMACurveLimits()
				: (IEventCurveLimits) new ITICCurveLimits();

			// Only 50 or 60 Hz are kept; any other nominal value, including a fractional one
			// truncated by the cast, is drawn as 50 Hz.
			int freq = (int) (rec.PQRecordProperties.ActualSettingsUsed.NominalFrequency);
			if (freq != 50 && freq != 60) {
				// Invalid nominal frequency, default
				freq = 50;
			}
			double nominalVolt = rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage;
			var renderer = new EventCurveRenderer(freq, limits.Overvoltage, limits.Undervoltage);
			renderer.Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 14, FontStyle.Regular);
			renderer.PhaseType = rec.PQRecordProperties.ActualSettingsUsed.PhaseType;
			// Every sub-event of the record is plotted, converted relative to the nominal voltage
			// and frequency.
			renderer.PQEvents = rec.PQRecord.GetAllSubEvents().Select(e => EventInfo.FromPQEvent(e, nominalVolt, freq)).ToArray();

			// The bitmap is 1600 x 1200. Rectangle is a struct, so Inflate only shrinks the local
			// copy, to 1560 x 1160 at (20, 20), leaving a 20-pixel margin.
			var size = new Rectangle(0, 0, 1600, 1200);
			Image img = CreateImage(size);

			using (var g = Graphics.FromImage(img)) {
				size.Inflate(-20, -20);
				renderer.RenderControl(g, size);
			}

			// The Graphics is disposed before the image is handed to the report component, which
			// keeps the bitmap.
			chart.Image = img;
		}

		private Image CreateImage(Rectangle size)
		{
			return new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
		}

		/// <summary>
		/// Adds one line series per matching measurement channel to template charts whose names
		/// come from the quantity. Channels with no chart in the template are only logged.
		/// </summary>
		private void AddTrendCharts(StiReport report, PQDataSingleRecord rec)
		{
			// Matches the chart id with the channel
			// for that chart
			var trendCharts = new[] {
				new { Quantity = QuantityType.VoltageNominal, Phase = PhaseType.SinglePhase },
				new { Quantity = QuantityType.VoltageLine, Phase = PhaseType.SplitPhase },
				new { Quantity = QuantityType.VoltageLine, Phase = PhaseType.ThreePhase },
				new { Quantity = QuantityType.Frequency,
					Phase = rec.PQRecordProperties.ActualSettingsUsed.PhaseType },
				new { Quantity = QuantityType.UnbalanceVoltage, Phase = PhaseType.SinglePhase } };

			foreach (var pair in trendCharts) {
				var quantity = pair.Quantity;
				var phase = pair.Phase;
				// Only channels recorded with the quantity's default EN 50160 interval type are
				// charted; the bit test accepts any channel whose interval flags overlap it.
				var interval = EN50160DefaultCriteriaProvider.GetDefaultIntervalType(quantity);

				bool p(PQMeasurement m) {
					return m.QuantityInfo.QuantityType == quantity
						&& m.QuantityInfo.PhaseType == phase
						&& (m.IntervalType & interval) > 0;
				}
				// Skips aggregate channels: those with phase number 0 that are not single-phase.
				foreach (var channel in rec.PQRecord.GetMeasurements(p)) {
					// Only single-phase channels and individual phases are charted
					if (channel.QuantityInfo.PhaseType != PhaseType.SinglePhase &&
						(channel.QuantityInfo.PhaseNumber == 0)) {
						continue;
					}

					// In case of line voltage, we want to
					// combine all three lines into one chart
					// So we'll ignore the phase number
					string seriesName = quantity.ToString();
					string chartName = quantity.ToString();

					if (channel.QuantityInfo.QuantityType == QuantityType.VoltageLine &&
						channel.QuantityInfo.PhaseType == PhaseType.ThreePhase) {
						// Three-phase line voltage channels share one chart, e.g. phase 2 gives
						// chart "LineVoltageChart", series name "LineVoltage2" and data source
						// "LineVoltage2ChartData". Split-phase line voltage keeps the enum name
						// instead.
						seriesName = chartName = "LineVoltage";
					}

					if (channel.QuantityInfo.PhaseNumber > 0) {
						// Series name will be LineVoltage{1, 2, 3}
						seriesName += channel.QuantityInfo.PhaseNumber;
					}

					string chartData = "{0}ChartData".FormatWith(seriesName);
					string chart = "{0}Chart".FormatWith(chartName);

					// The unit symbol is passed as the series title, so the legend shows the unit,
					// not the quantity name.
					string unit = Localization.GetSymbolPhaseUnit(channel);
					ChartDataCollection data = new ChartDataCollection(rec, channel);
					SetChartData(report, chart, chartData, unit, data,
						Enumerable.Empty<Range<float>>());
				}
			}
		}

		/// <summary>
		/// When the chart is missing, nothing is registered, including the data source. Otherwise
		/// the series binds to columns of the data source registered under the same name.
		/// </summary>
		private void SetChartData(StiReport report, string chartName,
			string dataSourceName, string seriesName,
			ChartDataCollection data, IEnumerable<Range<float>> limitStrips)
		{
			Log.WriteLine(this,
				"Chart {0}, adding series {1} from source {2}, {3} samples"
				.FormatWith(chartName, seriesName, dataSourceName, data.Count));

			StiChart chart =
				(StiChart) report.GetComponentByName(chartName);

			if (chart == null) {
				Log.WriteLine("Warning! Report does not contain a chart named: " + chartName);
				return;
			}
			chart.Series.Add(CreateLineSeries(dataSourceName, seriesName, chart));

			foreach (var limit in limitStrips) {
				// Strip bounds are written with the invariant culture so the decimal separator
				// does not depend on the user's culture.
				chart.Strips.Add(new StiStrips() {
					Orientation = StiStrips.StiOrientation.Horizontal,
					MinValue = limit.From.ToString(CultureInfo.InvariantCulture),
					MaxValue = limit.To.ToString(CultureInfo.InvariantCulture),
					ShowBehind = true,
					Visible = true,
					TitleVisible = false,
					Text = ""
				});
			}

			report.RegData(dataSourceName, data);
		}

		/// <summary>
		/// Builds a styled line series bound to the "Time" and "Value" columns of the named data
		/// source; nulls are not drawn.
		/// </summary>
		private static StiLineSeries CreateLineSeries(
			string chartDataName, string title, StiChart chart)
		{
			StiLineSeries lineSeries1 = new StiLineSeries();
			lineSeries1.DrillDownPageGuid = null;
			lineSeries1.LineColor = Color.FromArgb(255, 79, 129, 189);
			lineSeries1.LineColorNegative = Color.Firebrick;
			lineSeries1.CoreTitle = title;
			lineSeries1.TitleValue = title;
			lineSeries1.ArgumentDataColumn = chartDataName + ".Time";
			lineSeries1.ValueDataColumn = chartDataName + ".Value";
			lineSeries1.ShowNulls = false;

			StiLineMarker lineMarker1 = new StiLineMarker();
			lineMarker1.BorderColor = Color.FromArgb(255, 0, 0, 39);
			lineMarker1.Brush = new StiSolidBrush(Color.FromArgb(255, 129, 179, 239));

			StiMarker marker2 = new StiMarker();
			marker2.BorderColor = Color.FromArgb(255, 0, 29, 89);
			marker2.Brush = new StiSolidBrush(Color.FromArgb(255, 179, 229, 255));

			StiCenterAxisLabels centerAxisLabels1 = new StiCenterAxisLabels();
			centerAxisLabels1.BorderColor = Color.FromArgb(255, 88, 86, 75);
			centerAxisLabels1.LabelColor = Color.FromArgb(255, 88, 86, 75);
			centerAxisLabels1.MarkerSize = new Size(8, 6);
			centerAxisLabels1.ValueTypeSeparator = "-";
			centerAxisLabels1.Brush = new StiSolidBrush(Color.FromArgb(238, 238, 236, 225));
			centerAxisLabels1.Font = new Font("Arial", 7F);

			StiSeriesTopN seriesTopN1 = new StiSeriesTopN();

			StiTrendLineNone trendLineNone1 = new StiTrendLineNone();
			trendLineNone1.LineColor = Color.Black;
			trendLineNone1.ShowShadow = true;

			lineSeries1.Chart = chart;
			lineSeries1.LineMarker = lineMarker1;
			lineSeries1.Marker = marker2;
			lineSeries1.SeriesLabels = centerAxisLabels1;
			lineSeries1.TopN = seriesTopN1;
			lineSeries1.TrendLine = trendLineNone1;
			centerAxisLabels1.Chart = chart;
			return lineSeries1;
		}

		/// <summary>
		/// Groups the items by their quantity type
		/// </summary>
		private static IDictionary<QuantityType, IList<T>> GetQTypeDictionary<T>(
			IEnumerable<T> items, Func<T, QuantityType> projection)
		{
			var dict = new Dictionary<QuantityType, IList<T>>();

			foreach (var item in items) {
				var key = projection(item);

				IList<T> list = dict.GetOrCreate(key,
					() => { return new List<T>(); });

				list.Add(item);
			}
			return dict;
		}

		/// <summary>
		/// Logs each placeholder before adding it. Enumerating the sequence here is what runs the
		/// lazy generators, and with them any UpdateConclusion calls inside.
		/// </summary>
		private void AddReportVariables(StiReport report,
			IEnumerable<StiVariable> variables)
		{
			foreach (var v in variables) {
				Log.WriteLine(this, "- placeholder [", v.Name,
					"], value: [", v.Value, "]");
				report.Dictionary.Variables.Add(v);
			}
		}

		/// <summary>
		/// Yields the header, instrument, compliance and threshold variables. It is enumerated
		/// after all quantity and harmonic placeholders, so the EN50160Compliance values reflect
		/// the final _passed state.
		/// </summary>
		private IEnumerable<StiVariable> GetRecordProperties(
			PQDataSingleRecord rec,
			IPQCriteriaProvider criteriaProvider,
			IIntervalsProvider intervalsProvider,
			EN50160ReportSettings settings)
		{
			var recordProperties = rec.PQRecordProperties;
			var settingsUsed = recordProperties.ActualSettingsUsed;
			var instrumentUsed = recordProperties.ActualInstrumentUsed;
			// Yields a zero duration if either timestamp is a DateTime.MinValue/MaxValue sentinel.
			var measurementDuration = GetDuration(
				recordProperties.ActualStartTime,
				recordProperties.ActualStopTime);

			yield return new StiVariable("", "Measurement_SiteDescription",
				GetStringOrNA(recordProperties.Description));

			yield return new StiVariable("", "Measurement_StartTime",
				RenderTime(recordProperties.ActualStartTime));

			yield return new StiVariable("", "Measurement_StopTime",
				RenderTime(recordProperties.ActualStopTime));

			yield return new StiVariable("", "Measurement_Duration",
				Localization.GetDuration(measurementDuration));

			// IntervalDuration is read as a number of seconds.
			yield return new StiVariable("", "Measurement_Interval",
				Localization.GetDuration(TimeSpan.FromSeconds(settingsUsed.IntervalDuration)));

			yield return new StiVariable("", "Measurement_Connection",
				Localization.DescribePhaseWiring(settingsUsed.PhaseWiring));

			yield return new StiVariable("", "Measurement_NominalVoltage",
				Localization.GetValueWithUnit(settingsUsed.NominalVoltage, Unit.Volt));

			yield return new StiVariable("", "Measurement_NominalFrequency",
				Localization.GetValueWithUnit(settingsUsed.NominalFrequency, Unit.Hertz));

			yield return new StiVariable("", "Measurement_FlaggedData",
				(settings.ShouldIgnoreFlaggedEvents) ?
				Localization.GetString("Excluded") : Localization.GetString("Included"));

			yield return new StiVariable("", "Measurement_EffectiveMeasPeriod",
				RenderEffectiveDuration(settings.ShouldIgnoreFlaggedEvents, rec));

			yield return new StiVariable("", "Measurement_Limits", "LV");

			yield return new StiVariable("", "Instrument_Name",
				instrumentUsed.Name + " " + instrumentUsed.Model);

			yield return new StiVariable("", "Instrument_Manufacturer",
				instrumentUsed.Company);

			yield return new StiVariable("", "Instrument_SerialNumber",
				instrumentUsed.SerialNumber);

			yield return new StiVariable("", "Instrument_FW",
				instrumentUsed.FirmwareVersionExtended);

			// The operator is the Windows account running the program, not a value stored in the
			// record.
			yield return new StiVariable("", "Instrument_Operater",
				Environment.UserName);

			yield return new StiVariable("", "Instrument_Clamps",
				GetClampInfo(settingsUsed));

			yield return new StiVariable("", "Instrument_AdditionalEquipment", "");

			// Event placeholders
			string operationConditions = settings.NormalConditions ?
				Localization.GetString("Normal") : settings.CustomConditionsDescription;

			string systemType = ((settings.ConnectionType == EN50160ReportSettings.SystemType.Synchronous)
				? Localization.GetString("SyncConnectionSystems")
				: Localization.GetString("NoSyncConnectionSystems"));

			// Each verdict maps to a resource key such as "ReportFailed" and to placeholders such
			// as "EN50160Compliance_Frequency" and "Frequency_OperatingConditions".
			foreach (var pair in _passed) {
				string conclusion = Localization.GetString("Report" + pair.Value);

				yield return new StiVariable("", "EN50160Compliance_{0}".FormatWith(pair.Key),
					conclusion);

				yield return new StiVariable("", "{0}_OperatingConditions".FormatWith(pair.Key),
					operationConditions);
			}

			var events = intervalsProvider.GetEvents();
			var eventTypes = new [] { EventType.Sag, EventType.Interrupt, EventType.Swell };

			foreach (var evType in eventTypes) {
				// Event types are tested as bit flags, so an event whose Type combines flags is
				// counted under every type it contains.
				int count = events.Count(e => (e.Type & evType) > 0);
				yield return new StiVariable("",
					"EN50160Compliance_NumberOf{0}s".FormatWith(evType), count.ToString());

				yield return new StiVariable("", "{0}s_Hysteresis".FormatWith(evType),
					DoubleToString(2));

				yield return new StiVariable("", "{0}s_AggregationType".FormatWith(evType),
					2.0);

				yield return new StiVariable("", "{0}s_OperatingConditions".FormatWith(evType),
					operationConditions);
			}

			yield return new StiVariable("", "Frequency_SystemType", systemType);

			// Only signaling channels 1 and 2 are looked up; a missing channel renders as the
			// not-available text, e.g. "Signaling2_Freq".
			for (int i = 1; i <= 2; ++i) {
				var channel = rec.PQRecord.FindChannel(c =>
					c.QuantityInfo.QuantityType == QuantityType.Signaling &&
					c.QuantityInfo.AdditionalInfo.SignalingIndex == i);

				string signalingFreq = channel != null ?
					Localization.GetValueWithUnit(
						channel.QuantityInfo.AdditionalInfo.SignalingFrequency, Unit.Hertz) :
					Localization.NotAvailable;

				yield return new StiVariable("", "Signaling{0}_Freq".FormatWith(i), signalingFreq);
			}

			// Custom EN50160 rule - duration threshold for an interruption
			yield return new StiVariable("", "Interruptions_LongTimeThreshold",
				Localization.GetValueWithUnit(2, Unit.Second));

			yield return new StiVariable("", "Interruptions_Threshold",
				Localization.GetValueWithUnit(
					rec.PQRecordProperties.ActualSettingsUsed.InterruptPercentage, Unit.None));
		}

		/// <summary>
		/// A Failed verdict is sticky: NotMeasured or Passed is replaced by the new outcome, but
		/// once Failed it stays Failed. For example, pass then fail then pass ends as Failed.
		/// </summary>
		private void UpdateConclusion(QuantityType quantityType, bool passed)
		{
			if (_passed[quantityType] != ResultType.Failed) {
				_passed[quantityType] = passed ? ResultType.Passed : ResultType.Failed;
			}
		}

		/// <summary>
		/// Describes the first clamp found on phases 1 to 3 (the post-increment stops after phase
		/// 3), then appends the phase-0 clamp with no separator. Returns not-available text if
		/// neither exists.
		/// </summary>
		private string GetClampInfo(PQRecordSetting sett)
		{
			string s = null;
			PQClampData c = null;
			int i = 1;

			while (c == null && i < 4) {
				c = sett.GetClampDataByPhaseNumber(i++);
			}

			if (c != null) {
				s = Localization.GetClampData(c);
			}

			PQClampData lineClamp = sett.GetClampDataByPhaseNumber(0);
			if (lineClamp != null) {
				if (s != null) {
					s += Localization.GetClampData(lineClamp);
				} else {
					s = Localization.GetClampData(lineClamp);
				}
			}

			return s ?? Localization.NotAvailable;
		}

		private string RenderEffectiveDuration(bool excludeFlagged, PQDataSingleRecord rec)
		{
			return Localization.GetValueWithUnit(100, Unit.Percent);
		}

		/// <summary>
		/// MinValue and MaxValue are treated as unset timestamps and give a zero duration rather
		/// than a huge or negative span.
		/// </summary>
		private TimeSpan GetDuration(DateTime start, DateTime end)
		{
			if (start == DateTime.MinValue || start == DateTime.MaxValue) {
				return TimeSpan.FromSeconds(0);
			}

			if (end == DateTime.MinValue || end == DateTime.MaxValue) {
				return TimeSpan.FromSeconds(0);
			}

			return end - start;
		}

		private string RenderDuration(TimeSpan duration)
		{
			return Localization.GetDuration(duration);
		}

		private string GetStringOrNA(string input)
		{
			return input.IsNullOrEmpty() ?
			Localization.NotAvailable : input;
		}

		/// <summary>
		/// Unset timestamps (MinValue or MaxValue) render as not-available text instead of a date.
		/// </summary>
		private string RenderTime(DateTime dateTime)
		{
			if (dateTime == DateTime.MinValue ||
			    dateTime == DateTime.MaxValue) {
				return Localization.NotAvailable;
			}

			return Localization.GetLongDateTimeWithMs(dateTime);
		}

		/// <summary>
		/// Yields event-count table cells for swells, dips and interruptions, plus the longest
		/// interruption in seconds.
		/// </summary>
		private IEnumerable<StiVariable> GetEventPlaceholderValues(
			PQDataSingleRecord rec,
			IIntervalsProvider intervalsProvider,
			IDictionary<QuantityType, IList<PQCriteriaResult>> resultsDict,
			IDictionary<QuantityType, IList<PQCriteria>> criteriaDict)
		{
			var tableNames = new[] {
				Tuple.Create(EventType.Swell, "SwellC{0}{1}"),
				Tuple.Create(EventType.Sag, "DipC{0}{1}"),
				Tuple.Create(EventType.Interrupt, "IntC{0}{1}"),
			};

			foreach (var tableName in tableNames) {
				foreach (var variable in GetEventPlaceholderValues(
					rec, tableName.Item1, tableName.Item2,
					intervalsProvider, resultsDict, criteriaDict)) {
					yield return variable;
				}
			}
			// Display worst case duration

			double worstDuration = rec.PQRecord.GetAllSubEvents()
				.Where(e => e.Type == EventType.Interrupt)
				.Select(e => e.DurationMs).DefaultIfEmpty().Max() / 1000.0;

			yield return new StiVariable("", "T11IntDurMax", worstDuration.ToString("0.0"));
		}

		/// <summary>
		/// Classifies events of one type into an EN 50160 grid of residual-voltage classes by
		/// duration classes. Each cell becomes a variable with 1-based indices, e.g. cell [1, 2] of
		/// the dip table becomes "DipC23".
		/// </summary>
		private IEnumerable<StiVariable> GetEventPlaceholderValues(
			PQDataSingleRecord rec, EventType type, string tableName,
			IIntervalsProvider intervalsProvider,
			IDictionary<QuantityType, IList<PQCriteriaResult>> resultsDict,
			IDictionary<QuantityType, IList<PQCriteria>> criteriaDict)
		{
			var durations = EN50160DefaultCriteriaProvider
				.GetEventDurationClassesInMs(type);

			var voltages = EN50160DefaultCriteriaProvider
				.GetEventResidualVoltageClassesInPercent(type);

			var eventCounter = new VoltageQualityEventCounter(
				rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage, durations, voltages);

			var results = eventCounter.GetEventCountsForType(
				intervalsProvider.GetEvents(), type);

			for (int row = 0; row <= results.GetUpperBound(0); ++row) {
				for (int col = 0; col <= results.GetUpperBound(1); ++col) {
					yield return new StiVariable("", tableName.FormatWith(row + 1, col + 1),
						results[row, col]);
				}
			}
		}

		/// <summary>
		/// The line voltage, frequency and signaling entries use the record's phase type. Nominal
		/// voltage and unbalance use PhaseType.None, which ResultMatchesCriteria treats as matching
		/// any phase.
		/// </summary>
		private IEnumerable<StiVariable> GetPlaceholderValues(PQDataSingleRecord rec,
			IDictionary<QuantityType, IList<PQCriteriaResult>> results,
			IDictionary<QuantityType, IList<PQCriteria>> criteria)
		{
			var phaseType = rec.PQRecordProperties.ActualSettingsUsed.PhaseType;

			var quantities = new[] {
				new QuantityInfo(QuantityType.VoltageLine, phaseType), // line volt
				new QuantityInfo(QuantityType.VoltageNominal, PhaseType.None), // volt nom
				new QuantityInfo(QuantityType.Frequency, phaseType), // f
				new QuantityInfo(QuantityType.UnbalanceVoltage, PhaseType.None), // unbalance
				new QuantityInfo(QuantityType.Signaling, phaseType, 0, new AdditionalQuantityInfo(0, 1)), // Signaling 1
				new QuantityInfo(QuantityType.Signaling, phaseType, 0, new AdditionalQuantityInfo(0, 2)), // Signaling 2
			};

			foreach (var quantity in quantities) {
				foreach (var variable in GetAllVariablesForQuantity(quantity, rec, results, criteria)) {
					yield return variable;
				}
			}
		}

		/// <summary>
		/// For every criterion matching the quantity, yields Limit, LimitMax, LimitMin,
		/// LimitPercent, Meas and Result variables suffixed Partial or Full. The first criterion is
		/// also written without a suffix. With no criteria, all three suffixes get placeholder text
		/// so the template still resolves.
		/// </summary>
		private IEnumerable<StiVariable> GetAllVariablesForQuantity(QuantityInfo qInfo,
			PQDataSingleRecord rec, IDictionary<QuantityType, IList<PQCriteriaResult>> results,
			IDictionary<QuantityType, IList<PQCriteria>> criteria)
		{
			var qDef = QuantityDef.FromQuantityInfo(qInfo, 0);
			var quantityType = qInfo.QuantityType;
			var phaseType = qInfo.PhaseType;

			// empty/default description
			string emptyValue = Localization.NotAvailable;
			string notMeasured = Localization.GetString("NotMeasured");

			// Criteria are compared with the percentage fixed at 0, so criteria differing only in
			// percentage both match and each produces its own rows.
			List<PQCriteria> matchingCriteriaList = DictionaryExt.GetOrDefault(criteria, quantityType)
				.Coalesce(() => new List<PQCriteria>()).Where(c => QuantityDef.FromQuantityInfo(c.QuantityInfo, 0).Equals(qDef)).ToList();

			bool shouldPrependEmptyPercentRow = true;

			if (matchingCriteriaList.Count > 0) {
				foreach (var c in matchingCriteriaList) {
					Log.WriteLine(this, "CRITERIA: ", c.ToString());

					double minVal = c.MinThreshold;
					double maxVal = c.MaxThreshold;

					// A positive reference value turns the thresholds into percentage deviations.
					// For example, reference 230 with -10 and +10 gives limits of 207 and 253.
					if (c.ReferenceValue > 0) {
						// Calculate deviation from measured value
						minVal = c.ReferenceValue * (1 + minVal / 100);
						maxVal = c.ReferenceValue * (1 + maxVal / 100);
					}

					// Below 100 % of intervals counts as Partial, so 95 gives suffix "Partial" and
					// 100 gives "Full".
					string percentageType = c.PercentOfIntervalsToConsider < 100.0 ?
						"Partial" : "Full";

					string limit = RenderValueRange(minVal, maxVal, c.UnitInfo);

					string limitPercent = DoubleToString(c.PercentOfIntervalsToConsider);

					var matchingResults = DictionaryExt.GetOrDefault(results, quantityType);

					// Without results for the nominal voltage, fall back to the voltage results
					if (matchingResults == null && quantityType == QuantityType.VoltageNominal) {
						matchingResults = DictionaryExt.GetOrDefault(results, QuantityType.Voltage);
					}

					string result = emptyValue;
					string passed = notMeasured;

					if (matchingResults != null) {
						var critDef = QuantityDef.FromQuantityInfo(qInfo, c.PercentOfIntervalsToConsider);

						// Results must match the quantity definition at this criterion's
						// percentage and come from a criterion with the same percentage.
						var matchedResults = matchingResults
							.Where(r => ResultMatchesCriteria(critDef, r)
								&& r.PQCriteria.PercentOfIntervalsToConsider == c.PercentOfIntervalsToConsider)
							.ToList();

						if (matchedResults.Count > 0) {
							foreach (var r in matchedResults) {
								Log.WriteLine(this, "   Result: ", r.ToString());
							}

							UnitInfo ui = matchedResults[0].UnitInfo;

							// The range spans the most negative and the most positive error over
							// all matched phases. With reference 230 and errors -5.2 and +3.1 it
							// renders as "224.8 – 233.1" plus the unit.
							double diffNeg = matchedResults.Min(r => r.MaxNegativeError);
							double diffPos = matchedResults.Max(r => r.MaxPositiveError);
							bool allPassed = matchedResults.All(r => r.Passed);

							// Add relative diff to the expected value
							// (reference value is usually based on a percentage/nominal value)
							result = RenderValueRange(diffNeg + c.ReferenceValue,
								diffPos + c.ReferenceValue, ui);
							passed = allPassed ? Localization.GetString("ReportPassed") :
								Localization.GetString("ReportFailed");

							// Only criteria that have matching results change the verdict;
							// otherwise the quantity stays NotMeasured.
							UpdateConclusion(quantityType, allPassed);
						}
					}

					// The first criteria also fills the placeholders without a suffix
					IEnumerable<string> percentageTypes = EnumerableHelper.Yield(percentageType);

					if (shouldPrependEmptyPercentRow) {
						percentageTypes = percentageTypes.Concat(EnumerableHelper.Yield(""));
						shouldPrependEmptyPercentRow = false;
					}

					foreach (string pct in percentageTypes) {
						yield return CreateVariableForQuantity(qInfo, "Limit", pct, limit);
						yield return CreateVariableForQuantity(qInfo, "LimitMax", pct, DoubleToString(maxVal));
						yield return CreateVariableForQuantity(qInfo, "LimitMin", pct, DoubleToString(minVal));
						yield return CreateVariableForQuantity(qInfo, "LimitPercent", pct, limitPercent);
						yield return CreateVariableForQuantity(qInfo, "Meas", pct, result);
						yield return CreateVariableForQuantity(qInfo, "Result", pct, passed);
					}
				}
			} else {
				foreach (string pct in new [] { "Partial", "Full", ""}) {
					yield return CreateVariableForQuantity(qInfo, "Result", pct, notMeasured);

					foreach (string type in new[] { "Limit", "LimitMax", "LimitMin", "LimitPercent", "Meas" }) {
						yield return CreateVariableForQuantity(qInfo, type, pct, emptyValue);
					}
				}
			}
		}

		/// <summary>
		/// Matches on harmonic number and percentage. PhaseType.None on either side matches any
		/// phase, and signaling results must also share the signaling number.
		/// </summary>
		private static bool ResultMatchesCriteria(QuantityDef other, PQCriteriaResult r)
		{
			QuantityDef def = QuantityDef.FromQuantityInfo(r.QuantityInfo, r.PQCriteria.PercentOfIntervalsToConsider);

			return def.HarmNo == other.HarmNo
				&& def.PercentIntervals == other.PercentIntervals
				&& (def.PhaseType == other.PhaseType
					|| def.PhaseType == PhaseType.None
					|| other.PhaseType == PhaseType.None)
				&& (def.QuantityType != QuantityType.Signaling
					|| def.SignalingNumber == other.SignalingNumber);
		}

		private static string RenderValueRange(double loThreshold,
			double hiThreshold, UnitInfo unitInfo)
		{
			return "{0} – {1} {2}".FormatWith(
				DoubleToString(loThreshold),
				DoubleToString(hiThreshold),
				Localization.GetUnit(unitInfo));
		}

		/// <summary>
		/// Builds names like "Frequency_LimitFull". Signaling names get the channel index appended,
		/// e.g. "Signaling1_Result".
		/// </summary>
		private StiVariable CreateVariableForQuantity(
			QuantityInfo qInfo, string valueType, string suffix, string value)
		{
			var quantity = qInfo.QuantityType;

			string name = EnumHelper<QuantityType>.ToString(quantity);
			if (quantity == QuantityType.Signaling) {
				name += qInfo.AdditionalInfo.SignalingIndex;
			}

			return new StiVariable("", "{0}_{1}{2}".FormatWith(name, valueType, suffix), value);
		}

		/// <summary>
		/// Returns null when no THD criterion exists. Each THD result fills the value and verdict
		/// for its phase, and its outcome counts toward the Harmonics compliance, not THDVoltage.
		/// </summary>
		private EN50160HarmonicRow GetTHDRow(PQDataSingleRecord rec,
			IDictionary<QuantityType, IList<PQCriteriaResult>> resultsDict,
			IDictionary<QuantityType, IList<PQCriteria>> criteriaDict)
		{
			var phaseType = rec.PQRecordProperties.ActualSettingsUsed.PhaseType;

			var criteria = DictionaryExt.GetOrDefault(criteriaDict, QuantityType.THDVoltage);

			if (criteria == null) {
				return null;
			}

			var crit = criteria.FirstOrDefault();
			if (crit == null) {
				return null;
			}

			var thdRow = new EN50160HarmonicRow() {
				HarmNo = Localization.GetString("THD"),
				Requirement = "< " + DoubleToString(crit.MaxThreshold) + " %"
			};

			var results = DictionaryExt.GetOrDefault(resultsDict, QuantityType.THDVoltage).Coalesce(() =>
				new List<PQCriteriaResult>());

			foreach (var r in results) {
				string val = DoubleToString(r.MaxPositiveError) + " %";
				string pf = r.Passed ? Localization.GetString("ReportPassed") :
					Localization.GetString("ReportFailed");

				thdRow.SetValue(r.QuantityInfo.PhaseNumber, val);
				thdRow.SetPassFail(r.QuantityInfo.PhaseNumber, pf);
				UpdateConclusion(QuantityType.Harmonics, r.Passed);
			}

			return thdRow;
		}

		/// <summary>
		/// A lazy sequence: for harmonics the THD row comes first, then one row per distinct
		/// harmonic number in ascending order. A row is yielded even with no results, showing only
		/// its requirement.
		/// </summary>
		private IEnumerable<EN50160HarmonicRow> GetHarmonicsOrInterharmonics(
			PQDataSingleRecord rec,
			IDictionary<QuantityType, IList<PQCriteriaResult>> resultsDict,
			IDictionary<QuantityType, IList<PQCriteria>> criteriaDict,
			QuantityType harmType)
		{
			if (harmType == QuantityType.Harmonics) {
				var thdRow = GetTHDRow(rec, resultsDict, criteriaDict);
				if (thdRow != null) {
					yield return thdRow;
				}
			}

			var phaseType = rec.PQRecordProperties.ActualSettingsUsed.PhaseType;

			var criteria = DictionaryExt.GetOrDefault(criteriaDict, harmType);
			if (criteria == null) {
				yield break;
			}

			var uniqueCriteria = criteria.Distinct(v => v.QuantityInfo.HarmonicNumber);
			var sortedCriteria = uniqueCriteria.OrderBy(v => v.QuantityInfo.HarmonicNumber).ToArray();

			if (sortedCriteria.Length == 0) {
				yield break;
			}

			Introsort.Sort(sortedCriteria, l => { return l.QuantityInfo.HarmonicNumber; });

			var results = DictionaryExt.GetOrDefault(resultsDict, harmType).Coalesce(() =>
				new List<PQCriteriaResult>());

			var hNos = sortedCriteria.Select(v=> v.QuantityInfo.HarmonicNumber).ToArray();

			foreach (var h in hNos) {
				var hNo = h;
				var harmonicRow = new EN50160HarmonicRow(hNo);
				QuantityDef criteriaDef = default(QuantityDef);

				// The requirement and matching definition come from the first criterion with this
				// harmonic number; results are matched regardless of phase and placed in the row
				// by phase number.
				var crit = sortedCriteria.First(i => i.QuantityInfo.HarmonicNumber == hNo);
				criteriaDef = QuantityDef.FromQuantityInfo(crit.QuantityInfo, crit.PercentOfIntervalsToConsider);

				var matchesForDef = results.Where(r => QuantityDef.FromQuantityInfo(r.QuantityInfo, r.PQCriteria.PercentOfIntervalsToConsider)
					.MatchesExceptPhase(criteriaDef)).ToArray();

				harmonicRow.Requirement = "< " + DoubleToString(crit.MaxThreshold) + " %";

				foreach (var critResult in matchesForDef) {
					int phase = critResult.QuantityInfo.PhaseNumber;
					string pf = critResult.Passed ? Localization.GetString("ReportPassed") :
						Localization.GetString("ReportFailed");

					string val = DoubleToString(critResult.MaxPositiveError) + " %";

					harmonicRow.SetPassFail(phase, pf);
					harmonicRow.SetValue(phase, val);
					UpdateConclusion(harmType, critResult.Passed);
				}
				yield return harmonicRow;
			}
		}

		/// <summary>
		/// Always one decimal with thousands grouping in the current culture, e.g. 1234.56 gives
		/// "1,234.6" in en-US and 0.04 gives "0.0".
		/// </summary>
		public static string DoubleToString(double value)
		{
			return value.ToString("#,##0.0");
		}

		private static IPQAnalysisResults GetAnalysisResults(PQDataSingleRecord rec,
			IPQCriteriaProvider criteriaProvider, IIntervalsProvider intervalsProvider,
			EN50160ReportSettings settings)
		{
			VoltageQualityCalculator voltQmc =
				new VoltageQualityCalculator(intervalsProvider, criteriaProvider);

			var results =
				voltQmc.CalculateResults();

			return results;
		}

		/// <summary>
		/// The record's stored criteria are used only if the list is non-empty and was set up for
		/// EN 50160; otherwise the default EN 50160 criteria are used.
		/// </summary>
		private static IPQCriteriaProvider GetCriteriaProvider(PQDataSingleRecord rec,
			EN50160ReportSettings reportSettings)
		{
			var cfg = rec.PQRecord.PQVoltageQualityData;

			var criteriaList = cfg.CriteriaList;
			if (criteriaList.Count == 0 || cfg.PQStandard != PQStandard.EN50160) {
				criteriaList = EN50160DefaultCriteriaProvider.Default.List;
			}

			var provider = new ListCriteriaProvider(PQStandard.EN50160,
				criteriaList)
			{
				LongInterruptionTimeThreshold = cfg.LongInterruptionThreshold,
				ShouldIgnoreFlaggedIntervals = reportSettings.ShouldIgnoreFlaggedEvents
			};

			return provider;
		}

		/// <summary>
		/// Per-quantity compliance verdicts shared by the fill methods of one generator instance;
		/// FillReport replaces the dictionary on each call.
		/// </summary>
		private IDictionary<QuantityType, ResultType> _passed;

		/// <summary>
		/// Member names map to localization keys "ReportNotMeasured", "ReportPassed" and
		/// "ReportFailed".
		/// </summary>
		private enum ResultType
		{
			NotMeasured = 0,
			Passed = 1,
			Failed = 2
		}
	}
}
