/*
 * Builds an EN 50160 power-quality compliance report as a Stimulsoft report from a recorded
 * measurement. CreateReportFor prepares the record, adding a tangent channel when one can be
 * computed, and picks saved or default criteria. It then runs the voltage-quality analysis over
 * cached intervals and loads the localized template. FillReport registers placeholder variables,
 * table rows, trend and event chart images, logos and page visibility. Pass/fail statuses flow
 * into a shared report summary as the harmonic, signalling and placeholder sequences are
 * enumerated, and the summary is read back when the record-property variables are produced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EventInfo = Elsalix.PowerView.Reporting.Curves.EventInfo;
using System.Threading.Tasks;
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Mpv = Elsalix.PowerView.PQ.En50160ReportParameters;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.RecordInfo;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.Reporting.Common.Chart.Axis;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Curves;
using Elsalix.PowerView.V3.Common.Calculator;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Mean;
using PqCriteriaProvider = Elsalix.PowerView.PQ.EN50160DefaultCriteriaProvider;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.EN50160
{
	/// <summary>
	/// EN50160 report generator.
	/// </summary>
	public class En50160ReportGenerator : IReportGenerator
	{
		/// <summary>
		/// The reporting standard.
		/// </summary>
		private PQStandard Standard { get { return PQStandard.EN50160; } }
		
		/// <summary>
		/// This implementation supports <c>settings</c> as <see cref="EN50160ReportSettings"/>.
		/// </summary>
		public Task<StiReport> CreateReportAsync(IReportRecordProvider recordProvider, object settings)
		{
			// The whole build runs on a thread-pool thread, and the returned task faults if any
			// step throws. Settings of any other type, or null, fall back to default
			// EN50160ReportSettings in CreateReportFor.
			return Task.Run(() => CreateReportFor(recordProvider, settings));
		}

		/// <summary>
		/// Formats the numbers and value ranges used in text placeholders and table cells.
		/// </summary>
		private readonly MeasurementRangeRenderer _renderer = new MeasurementRangeRenderer();

		private readonly ReportImageCreator _reportImageCreator = new ReportImageCreator(new ImageProcessor());

		private readonly VoltageCoupling _voltageCoupling = new VoltageCoupling();
		
		/// <summary>
		/// Assigned anew on each CreateReportFor call and read by PlotChart, so charts can only be
		/// plotted after CreateReportFor has set it. It is instance state shared by every report
		/// built with this generator.
		/// </summary>
		private En50160ConstantLinesFactory _linesFactory;

		/// <summary>
		/// Initializes a new instance of En50160ReportGenerator class.
		/// </summary>
		public En50160ReportGenerator(IIgnorableCriteriaProvider ignorableCriteriaProvider)
		{
            // Kept for the generator's lifetime and queried per report, with the connection type
            // from the settings, for the criteria that may be excluded.
            _ignorableCriteriaProvider = ignorableCriteriaProvider;
        }

		private readonly IIgnorableCriteriaProvider _ignorableCriteriaProvider;
		
		private StiReport CreateReportFor(IReportRecordProvider recordProvider, object settingsObj)
		{			
			// The as cast yields null for any other type, so a non-matching settings object gives
			// default settings instead of an exception.
			EN50160ReportSettings settings = settingsObj as EN50160ReportSettings ?? new EN50160ReportSettings();
			
			PQDataSingleRecord rec = recordProvider.GetMainRecord();			

			// The tangent channel is computed for the chosen power direction. It is added to the
			// main record so the later interval, analysis and chart steps see it like a recorded
			// channel. When the calculator returns null, the record is left unchanged.
			var calculator = new En50160TangensChannelCalculator(rec);
			PQChannel tangChan = calculator.GetTangensChannel(settings.Direction);
			if (tangChan != null)
			{
				rec.PQRecord.AddChannel(tangChan);
			}
			
			// The record's interruption events are used to flag intervals, which the interval
			// provider then handles according to the analysis settings.
			InterruptionIntervalChecker flagChecker = new InterruptionIntervalChecker(new RecordMultiphaseEventsProvider.RecordInterruptsProvider(rec));
			
			IPQCriteriaProvider criteriaProvider = GetCriteriaProvider(rec, settings);
			IIgnorableCriteria ignorableCriteria = _ignorableCriteriaProvider.GetCriteria(settings.ReportSettingsConnection);
			
			// Built before FillReport runs, because PlotChart draws its limit lines from this
			// factory.
			_linesFactory = new En50160ConstantLinesFactory(criteriaProvider, ignorableCriteria);
			
			// The cache wraps the full provider so intervals are computed once and reused by the
			// analysis, the events generator and the trend charts.
			IIntervalsProvider intervalsProvider = new IntervalsProviderCache(
				new FullIntervalsProvider(rec, criteriaProvider, flagChecker, new En50160TargetPhaseType(rec), false));
			
			IPQAnalysisResults results = GetAnalysisResults(criteriaProvider, intervalsProvider, settings);
			
			var resourceManager = new EN50160GlobalizationManager(EN50160Resources.ResourceManager.BaseName, Localization.CurrentCulture);
			// The template is chosen by standard, and its texts are resolved through a resource
			// manager for the current culture.
			StiReport report = ReportUtil.LoadReportFrom(Standard, resourceManager);

			FillReport(report, rec, criteriaProvider, intervalsProvider, results, settings);
			
			return report;
		}
		
		private void FillReport(StiReport report, PQDataSingleRecord rec, IPQCriteriaProvider criteriaProvider, IIntervalsProvider intervalsProvider, IPQAnalysisResults results, EN50160ReportSettings settings)
		{
			En50160EventsGenerator eventsGenerator = new En50160EventsGenerator();
			En50160ReportSummary reportSummary = new En50160ReportSummary(rec.GetPhaseType());
			
			// The reference value of the first voltage criterion decides the voltage type. First
			// throws if the criteria contain no voltage entry, so every criteria set must include
			// one.
			PqCriteriaProvider.VoltageType voltageType = _voltageCoupling.GetVoltageType(criteriaProvider.List.First(x => x.QuantityInfo.QuantityType == QuantityType.Voltage).ReferenceValue);
			VoltageLevelStringProvider voltageLevelProvider = new VoltageLevelStringProvider(voltageType, settings.Direction);

			// The picture pages start disabled and stay so unless a later step enables them.
			report.Pages["Pics1"].Enabled = false;
			report.Pages["Pics2"].Enabled = false;
			report.Pages["Pics3"].Enabled = false;
			
			// Event quantities are left out, so these dictionaries hold only continuous criteria
			// and results, grouped by quantity type.
			IDictionary<QuantityType, IList<PQCriteria>> criteriaDict = GetQTypeDictionary(criteriaProvider.List.Where(c => !c.QuantityInfo.IsEvent), c => c.QuantityInfo.QuantityType);
			IDictionary<QuantityType, IList<PQCriteriaResult>> resultDict = GetQTypeDictionary(results.Results.Where(c => !c.QuantityInfo.IsEvent), r => r.QuantityInfo.QuantityType);
			// GetPlaceholderValues, GetHarmonics and GetSignalling are lazy iterators that record
			// pass/fail in reportSummary only while they are enumerated. For that reason they are
			// registered before GetRecordProperties, which reads the summary back.
			IEnumerable<StiVariable> vars = GetPlaceholderValues(rec, resultDict, criteriaDict, settings, criteriaProvider, reportSummary);
			report.Register(vars);

			EventsSummaryProvider sumProvider = new EventsSummaryProvider(rec);
			report.Register(sumProvider.GetDipPlaceholderValues());
			report.Register(sumProvider.GetSwellPlaceholderValues());
			report.Register(sumProvider.GetTransientPlaceholderValues());

			// Runs before GetRecordProperties, which later reads EventCount from this same
			// generator.
			report.Register(eventsGenerator.GetEventPlaceholderValues(rec, intervalsProvider, criteriaProvider));
			report.Register(voltageLevelProvider.GetVariables());

			// The row sequences are registered as data sources. The harmonic rows begin with a THD
			// row when a THD criterion exists.
			report.Register("HarmonicRow", GetHarmonics(resultDict, criteriaDict, reportSummary));
			report.Register("InterHarmonicRow", GetInterHarmonics(resultDict, criteriaDict, reportSummary));
			report.Register("SignallingRow1", GetSignalling(rec, 1, criteriaDict, reportSummary));
			report.Register("SignallingRow2", GetSignalling(rec, 2, criteriaDict, reportSummary));
			
			// Trend charts use the plottable view of the cached interval provider built in
			// CreateReportFor.
			AddTrendCharts(report, rec, intervalsProvider as IPlottableIntervalsProvider);
			AddEventCharts(report, rec, settings, criteriaProvider);
			
			ToggleErrorText(report, voltageType);

			ReportContactsProvider reportContactsProvider = new ReportContactsProvider(settings);
			report.Register(reportContactsProvider.GetVariables());
			// Registered after every sequence that updates reportSummary, and after
			// eventsGenerator has produced its event placeholders.
			report.Register(GetRecordProperties(rec, criteriaProvider, results, eventsGenerator, settings, reportSummary));

			ReportImage reportImage = new ReportImage(report, new ImageProcessor());
			reportImage.AddImage(settings.CompanyLogo, "CompanyLogo");
			reportImage.AddImage(settings.ClientLogo, "ClientLogo");

			_reportImageCreator.AddPictures(report, settings.SitePictures);
			// Runs last, so page and component visibility follow the settings whatever the
			// template's defaults are.
			IncludePages(report, settings);
			IncludeComponents(report, settings, rec);
		}

		/// <summary>
		/// Includes or excludes pages from the report, depending on settings.
		/// </summary>
		private void IncludePages(StiReport report, EN50160ReportSettings settings)
		{
			// Each numbered template page maps to one settings flag. Pages not listed here keep
			// the state set earlier.
			report.Pages["Page1"].Enabled = settings.IncludeGeneral;
			report.Pages["Page3"].Enabled = settings.IncludePowerFrequency;
			report.Pages["Page4"].Enabled = settings.IncludeSupplyVoltageVariations;
			report.Pages["Page5"].Enabled = settings.IncludeFlickerSeverity;
			report.Pages["Page6"].Enabled = settings.IncludeVoltageUnbalance;
			report.Pages["Page7"].Enabled = settings.IncludeHarmonicsVoltage;
			report.Pages["Page8"].Enabled = settings.IncludeInterharmonicsVoltage;
			report.Pages["Page9"].Enabled = settings.IncludeSignaling;
			report.Pages["Page10"].Enabled = settings.IncludeInterruptions;
			report.Pages["Page11"].Enabled = settings.IncludeDips;
			report.Pages["Page12"].Enabled = settings.IncludeSwells;
			report.Pages["Page13"].Enabled = settings.IncludeTanPhi;
		}

		/// <summary>
		/// Includes or excludes components from the report, depending on settings.
		/// </summary>
		private static void IncludeComponents(StiReport report, EN50160ReportSettings settings, PQDataSingleRecord rec)
		{
			report.GetComponentByName("Events").Enabled = settings.IncludeAdditionalInfo;
			// The transients table is shown only when additional info is requested and the
			// instrument model is E6000. The compliance data band follows the tan phi setting.
			report.GetComponentByName("Transients").Enabled = settings.IncludeAdditionalInfo && rec.PQRecordProperties.ActualInstrumentUsed.InstrumentModel == PVInstrument.E6000;
			report.GetComponentByName("EventsSeparator").Enabled = settings.IncludeAdditionalInfo;
			report.GetComponentByName("DataBandCompliance").Enabled = settings.IncludeTanPhi;
		}

		/// <summary>
		/// Enables error text if voltage is different from nominal for one of the phase voltages
		/// </summary>
		private static void ToggleErrorText(StiReport report, PqCriteriaProvider.VoltageType voltageType)
		{
			// Only VoltageType.One enables the error text. Every other type leaves the component
			// as the template defines it.
			bool showErrorText = voltageType == PqCriteriaProvider.VoltageType.One;
			if (!showErrorText)
			{
				return;
			}
			
			report.GetComponents()["ErrorText"].Enabled = true;
		}

		private void AddEventCharts(
			StiReport report,
			PQDataSingleRecord                  rec,
            EN50160ReportSettings               settings,
			IPQCriteriaProvider                 criteriaProvider)
		{
			// Events graph on report
			string graphTitle = "";
			// The title is looked up by a resource key built from the graph type; for example,
			// CBEMA gives "ViewNameChartCBEMACurve". The variable is always added, empty when no
			// graph is requested, so the template can always reference it.
			if (settings.ReportSettingsIncludeGraphType != Mpv.EventGraphType.None)
				graphTitle = Localization.GetString("ViewNameChart" + settings.ReportSettingsIncludeGraphType.ToString() + "Curve");
			report.Dictionary.Variables.Add(new StiVariable("", "IticCbemaGraphTitle", graphTitle));
			
			if (settings.ReportSettingsIncludeGraphType == Mpv.EventGraphType.None) return;
			Mpv.EventGraphType graphType = settings.ReportSettingsIncludeGraphType;

			// Graph image
			var        image    = (StiImage)report.GetComponentByName("EventChart");
			// The method stops quietly when the template has no EventChart image.
			if (image == null) return;
			// CBEMA limits are used only for the CBEMA type. Every other type that is not None
			// gets ITIC limits.
			IEventCurveLimits limits = (graphType != Mpv.EventGraphType.CBEMA) ? new ITICCurveLimits() : new CbemaCurveLimits();
			
			// The nominal frequency is the first frequency criterion's reference value, truncated
			// to int. Any value other than 50 or 60, for example 400, is passed to the renderer as
			// 50.
			var nominalFrequency = (int) criteriaProvider.List.First(x => x.QuantityInfo.QuantityType == QuantityType.Frequency).ReferenceValue;
			
			if (nominalFrequency != 50 && nominalFrequency != 60)
			{
				nominalFrequency = 50;
			}

			// Event magnitudes are expressed relative to this nominal voltage when they are
			// converted into EventInfo.
			var nominalVoltage   = criteriaProvider.List.First(x => x.QuantityInfo.QuantityType == QuantityType.Voltage).ReferenceValue;

			PhaseType    phaseType       = rec.GetPhaseType();
			// Every sub-event of the record is drawn, and the renderer uses the record's phase
			// type.
			var          eventRenderer   = new EventCurveRenderer(nominalFrequency, limits) {
				Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 14f,	FontStyle.Regular), PhaseType = phaseType,
				PQEvents = rec.PQRecord.GetAllSubEvents().Select(e => EventInfo.FromPQEvent(e, nominalVoltage)).ToArray()
			};
			// A fixed pixel canvas, rendered at a target of 96 dpi.
			var rendererSize     = new Rectangle(0, 0, 1760, 1320);
			var resultImage      = CreateImage(rendererSize);
			// The Graphics object is disposed after drawing. The bitmap itself is kept and handed
			// to the EventChart component.
			using (var g = Graphics.FromImage(resultImage)) {
				eventRenderer.RenderControl(g, rendererSize, new Font("Century", 16f), targetDpi: 96);
			}
			image.Image          = resultImage;

		}

		/// <summary>
		/// 24 bits per pixel with no alpha channel, so the chart image is fully opaque.
		/// </summary>
		private static Image CreateImage(Rectangle size)
		{
			return new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
		}

		private void AddTrendCharts(StiReport report, PQDataSingleRecord rec, IPlottableIntervalsProvider intervalsProvider)
		{
			PhaseType                 phase      = rec.GetPhaseType();
			Family                    family     = rec.PQRecordProperties.ActualInstrumentUsed.Family;
			IEnumerable<IMeasurementInfo> measurements = intervalsProvider.GetPlottableMeasurements();
			
			// Records of line type hide the phase-voltage chart band.
			if (phase == PhaseType.Line)
				report.GetComponents()["VoltageChartDataBand"].Enabled = false;
			
			// Each entry names a quantity and the phase type its chart covers. The voltage entries
			// cover phase, line and the record's own phase type. The current THD quantities appear
			// in three forms, which are chosen per instrument family below.
			var chartInfoList      = new[] {
				new { Quantity = QuantityType.Frequency, Phase = PhaseType.Phase  },
				new { Quantity = QuantityType.Frequency10s, Phase = PhaseType.Phase  },
				new { Quantity = QuantityType.Voltage, Phase = PhaseType.Phase  },
				new { Quantity = QuantityType.Voltage, Phase = PhaseType.Line },
				new { Quantity = QuantityType.Voltage, Phase = phase },
				new { Quantity = QuantityType.CurrentTHD, Phase = PhaseType.Phase },
				new { Quantity = QuantityType.MovingITHD, Phase = PhaseType.Phase },
				new { Quantity = QuantityType.CurrentTDD, Phase = PhaseType.Phase }
			};

			foreach (var chartInfo in chartInfoList){
				QuantityType       quantity = chartInfo.Quantity;
				PhaseType          phaseType = chartInfo.Phase;
				// The quantity's default interval type for this family is combined with
				// IntervalType.Undefined into a flag mask. A measurement is taken when its
				// interval type shares any bit with that mask.
				var                interval = PqCriteriaProvider.GetDefaultIntervalType(quantity, family) | IntervalType.Undefined;

				// E6000 instruments get no CurrentTHD chart. Their moving ITHD data is charted
				// under the CurrentTHD name further below.
				if (family == Family.E6000 && chartInfo.Quantity == QuantityType.CurrentTHD) {
					continue;
				}

				var                cMeasurements = new List<IMeasurementInfo>();
				string             chartName = "";
				bool               includeLimits = true;
				// Only measurements of the entry's quantity and phase type qualify. Line-type
				// measurements also need a non-zero phase number.
				foreach (IMeasurementInfo meas in measurements.Where(m => m.QuantityInfo.QuantityType == quantity && m.QuantityInfo.PhaseType == phaseType && (m.IntervalType & interval) > 0)
					                                           .Where(meas => meas.QuantityInfo.PhaseType == PhaseType.Phase || meas.QuantityInfo.PhaseNumber != 0))
				{
					
					if (meas.QuantityInfo.QuantityType == QuantityType.Frequency)
					{
						// When any 10-second frequency measurement exists, standard frequency
						// measurements are skipped. Only the 10-second series is then charted,
						// under the FrequencyChart name.
						bool includeFreq = measurements.Any(x => x.QuantityInfo.QuantityType == QuantityType.Frequency10s);
						if (includeFreq)
						{
							continue;
						}

					}

					// Limits are left off when the entry's phase type differs from the record's.
					// For example, line voltages of a phase-wired record are plotted without limit
					// lines.
					if (meas.QuantityInfo.QuantityType == QuantityType.Voltage && phase != phaseType)
					{
						includeLimits = false;
					}


					// Voltage measurements with phase number 0 are never charted.
					if (meas.QuantityInfo.QuantityType != QuantityType.Voltage || meas.QuantityInfo.PhaseNumber != 0)
					{
						// The changed quantity persists for the rest of this entry, so every
						// remaining E6000 moving ITHD measurement lands on CurrentTHDChart.
						if (family == Family.E6000 && chartInfo.Quantity == QuantityType.MovingITHD)
						{
							quantity = QuantityType.CurrentTHD;
						}
						string qTypeString = quantity.ToString();

						// Line voltages go to LineVoltageChart and 10-second frequency goes to
						// FrequencyChart. All others use the quantity name plus "Chart", for
						// example CurrentTDDChart.
						if (meas.QuantityInfo.QuantityType == QuantityType.Voltage && meas.QuantityInfo.PhaseType == PhaseType.Line)
						{
							qTypeString = "LineVoltage";
						}
						else if (meas.QuantityInfo.QuantityType == QuantityType.Frequency10s)
						{
							qTypeString = "Frequency";
						}
						
						chartName = qTypeString + "Chart";
						cMeasurements.Add(meas);
					}
				}
				
				// Called for every entry even when nothing matched. PlotChart returns early on an
				// empty list and leaves that chart untouched.
				PlotChart(report, intervalsProvider, cMeasurements, chartName, includeLimits);
			}
		}

		private void PlotChart(
			StiReport                       report,
			IPlottableIntervalsProvider     intervalsProvider,
			IEnumerable<IMeasurementInfo>   measurements,
			string                          chartName,
			bool includeLimits)
		{
			var cMeasurements = new List<PQMeasurement>();
			// With no measurements, nothing is drawn and chartName, which may be empty, is
			// ignored.
			if (!measurements.Any()) {
				return;
			}

			foreach (IMeasurementInfo meas in measurements) {
				// Each measurement is copied into a fresh channel built from its quantity info,
				// and the copy stored in that channel is what gets plotted.
				var channel = new PQChannel(meas.QuantityInfo);
				channel.AddMeasurement(new PQMeasurement(meas.IntervalType, meas.UnitInfo, meas.Data));
				cMeasurements.Add(channel.PQMeasurements.First());
			}
			
			// Without limits, the chart gets no constant lines.
			var                     lines = (IEnumerable<IConstantLine>) Array.Empty<IConstantLine>();
			if (includeLimits)
			{
				// Limit lines follow the quantity and unit of the first measurement only. In
				// AddTrendCharts all measurements of one chart share a quantity.
				lines = _linesFactory.GetConstantLines(measurements.FirstOrDefault().QuantityInfo.QuantityType,
					measurements.FirstOrDefault().UnitInfo);
			}
			
			var plotter             = new ChartPlotter(new ChartPlotterAxis(), new YAxisScaling());
			// 10-second frequency data is plotted against the first measurement's own times rather
			// than the provider's interval time stamps.
			var frequency = cMeasurements.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Frequency10s);
			if (frequency != null)
			{
				plotter.TimePlot(report, measurements.First().Times, cMeasurements, chartName, lines);
				return;
			}

			// For CurrentTDD, an extra blue line marks the average of the first TDD series,
			// computed by the TDD average calculator. Its title reads, for example, "Avg = 12.35",
			// using the localized Avg label.
			var thdMeasurement = cMeasurements.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.CurrentTDD);
			if (thdMeasurement != null)
			{
				double avg = new AverageCalculatorProvider().GetCalculator(QuantityType.CurrentTDD)
					.Calculate(thdMeasurement?.AsArray);
				var linesAndAvg = lines.ToList();
				linesAndAvg.Add(new ValueLine(avg, Color.Blue) { Title = $"{Localization.GetString("Avg")} = {avg:0.00}"});
				plotter.TimePlot(report, intervalsProvider.GetTimestamps().ToArray(), cMeasurements, chartName, linesAndAvg);
				return;
			}

			// Every other chart uses the interval time stamps and only the limit lines.
			plotter.TimePlot(report, intervalsProvider.GetTimestamps().ToArray(), cMeasurements, chartName, lines);
		}

		/// <summary>
		/// Groups items by the projected quantity type and keeps input order within each group. A
		/// type with no items has no key, so callers use GetOrDefault and treat null as empty.
		/// </summary>
		private static IDictionary<QuantityType, IList<T>> GetQTypeDictionary<T>(IEnumerable<T> items, Func<T, QuantityType> projection)
		{
			Dictionary<QuantityType, IList<T>> dictionary = new Dictionary<QuantityType, IList<T>>();
			foreach (T item in items)
			{
				QuantityType key = projection.Invoke(item);
				dictionary.GetOrCreate<QuantityType, IList<T>>(key, () => new List<T>()).Add(item);
			}

			return dictionary;
		}

		/// <summary>
		/// A lazy iterator: the body, including the reportSummary.GetResults call, runs only when
		/// the variables are enumerated. By then the summary must already hold the statuses set by
		/// the other sequences.
		/// </summary>
		private IEnumerable<StiVariable> GetRecordProperties(
			PQDataSingleRecord rec, IPQCriteriaProvider criteriaProvider,
			IPQAnalysisResults results, En50160EventsGenerator eventsGenerator, EN50160ReportSettings settings, IReportSummary reportSummary)
		{
			PQRecordProperties prop = rec.PQRecordProperties;
			PQRecordSetting sett = prop.ActualSettingsUsed;
			PQInstrument inst = prop.ActualInstrumentUsed;
			// Both nominal values come from the first criterion of their type, and First throws
			// when no such criterion exists.
			double nominalVoltage = criteriaProvider.List.First(x => x.QuantityInfo.QuantityType == QuantityType.Voltage).ReferenceValue;
			double nominalFrequency = criteriaProvider.List.First(x => x.QuantityInfo.QuantityType == QuantityType.Frequency).ReferenceValue;

			yield return new StiVariable("", "Measurement_SiteDescription", prop.Description.Coalesce(Localization.NotAvailable));
			yield return new StiVariable("", "Measurement_StartTime", RenderTime(prop.ActualStartTime));
			yield return new StiVariable("", "Measurement_StopTime", RenderTime(prop.ActualStopTime));
			string red = "";
			// Recordings shorter than seven days get a localized warning appended to the duration
			// text through HtmlHelper.TextRed.
			if (prop.Duration < TimeSpan.FromDays(7))
			{
				red = EN50160Resources.TimePeriodLessThanAWeek;
			}
			
			
			yield return new StiVariable("", "Measurement_Duration", Localization.GetDuration(prop.Duration) + " " + HtmlHelper.TextRed(red));
			// IntervalDuration is in seconds; for example, 600 renders as a ten-minute interval.
			yield return new StiVariable("", "Measurement_Interval", Localization.GetDurationLong(TimeSpan.FromSeconds(sett.IntervalDuration)));
			yield return new StiVariable("", "Measurement_Connection", Localization.DescribePhaseWiring(sett.PhaseWiring));
			yield return new StiVariable("", "Measurement_NominalVoltage", Localization.GetValueWithUnit(nominalVoltage, Unit.Volts));
			var nominalFrequencyVar = nominalFrequency;
			yield return new StiVariable("", "Measurement_NominalFrequency", new PowerMasterFrequencyDescriptionProvider().GetDescription(nominalFrequencyVar));
			yield return new StiVariable("", "Measurement_EffectiveMeasPeriod", RenderEffectiveDuration(results, rec));
			yield return new StiVariable("", "Instrument_Name", inst.Name);
			yield return new StiVariable("", "Instrument_Model", inst.Model);
			yield return new StiVariable("", "Instrument_Manufacturer", inst.Company);
			yield return new StiVariable("", "Instrument_SerialNumber", inst.SerialNumber);
			yield return new StiVariable("", "Instrument_FW", inst.FirmwareVersionExtended);
			// The operator shown is the account running the report, not a value stored with the
			// recording.
			yield return new StiVariable("", "Instrument_Operater", Environment.UserName);
			
			var clampDescriptionProvider = new ClampDescriptionProvider(rec.PQRecordProperties);

			yield return new StiVariable("", "Instrument_Clamps", clampDescriptionProvider.GetDescription());
			yield return new StiVariable("", "Instrument_AdditionalEquipment", "");
			
			// Any condition other than Normal is reported as Abnormal. This text is reused for the
			// summary and for every event type.
			string              operatingConditions = settings.ReportSettingsNormal == Mpv.Conditions.Normal ? Localization.GetString("Normal") : Localization.GetString("Abnormal");
			yield return new StiVariable("", "Measurement_Conditions", operatingConditions);
			
			string              systemConnectionType = settings.ReportSettingsConnection == Mpv.ConnType.Synchronous ? Localization.GetString("SyncConnectionSystems") : Localization.GetString("NoSyncConnectionSystems");
			yield return new StiVariable("", "Measurement_SystemType", systemConnectionType);
			
			yield return new StiVariable("", "Pass", Localization.GetString("ReportPassed"));
			yield return new StiVariable("", "Failed", Localization.GetString("ReportFailed"));

			// The summary variables reflect the statuses set while the placeholder, harmonic and
			// signalling sequences were enumerated.
			IEnumerable<StiVariable> summaryVariables = reportSummary.GetResults(operatingConditions);
			foreach (var summaryVariable in summaryVariables)
			{
				yield return summaryVariable;
			}

			// One group of variables is produced per event type counted by the events generator. A
			// key K yields EN50160Compliance_NumberOfKs, Ks_Hysteresis, Ks_AggregationType and
			// Ks_OperatingConditions.
			foreach (var evType in eventsGenerator.EventCount)
			{
				yield return new StiVariable("", $"EN50160Compliance_NumberOf{evType.Key}s", evType.Value);
				yield return new StiVariable("", $"{evType.Key}s_Hysteresis", _renderer.DoubleToString(2));
				yield return new StiVariable("", $"{evType.Key}s_AggregationType", 2.0);
				yield return new StiVariable("", $"{evType.Key}s_OperatingConditions", operatingConditions);
			}

			yield return new StiVariable("", "EmptyString", Localization.GetString("QTypeSymbolNone"));
			yield return new StiVariable("", "Frequency_SystemType", systemConnectionType);
			
			// Signaling indices 1 and 2 each get a frequency and a voltage-limit variable. Both
			// stay NotAvailable when the record has no matching 3-second signaling channel.
			for (int i = 1; i <= 2; ++i)
			{
				PQChannel signalChan = rec.PQRecord.FindChannel(c => c.QuantityInfo.QuantityType == QuantityType.Signalling3s && c.QuantityInfo.AdditionalInfo.SignalingIndex == i);
				string frequency = Localization.NotAvailable;
				string signalingLimit= Localization.NotAvailable;

				if (signalChan != null)
				{

					double signalingFrequency = signalChan.QuantityInfo.AdditionalInfo.SignalingFrequency;

					double percentLimit = PqCriteriaProvider.GetPercentLimitForSignalingFrequency(signalingFrequency);

					// The limit scales the nominal voltage by the factor for that frequency; for
					// example, 0.05 at 230 V gives 11.5. Both values are rendered without a unit.
					double limit = percentLimit * nominalVoltage;

					frequency = Localization.GetValueWithUnit(signalingFrequency, Unit.None);
					signalingLimit = Localization.GetValueWithUnit(limit, Unit.None);
				}

				yield return new StiVariable("", $"Signaling{i}_Freq", frequency);
				yield return new StiVariable("", $"Signaling{i}_VoltageLimit", signalingLimit);
			}
		}

		/// <summary>
		/// CurrentTHD statuses are stored under MovingITHD, so both variants share one summary
		/// entry.
		/// </summary>
		private void UpdateConclusion(QuantityType quantityType, bool passed, IReportSummary reportSummary)
		{
			if (quantityType == QuantityType.CurrentTHD)
			{
				quantityType = QuantityType.MovingITHD;
			}

			reportSummary.SetStatus(quantityType, passed);
		}

		private string RenderEffectiveDuration(IPQAnalysisResults results, PQDataSingleRecord rec)
		{
			// The share of intervals actually used, taken from the voltage result: 1000 considered
			// out of 1008 recorded gives about 99.2 %. The float cast prevents integer division.
			// First throws if the results have no voltage entry.
			double percentageConsidered = results.Results.First(x => x.QuantityInfo.QuantityType == QuantityType.Voltage).NumberOfFlaggedIntervalsConsidered / (float)rec.PQRecordProperties.NumberOfIntervals * 100;

			return Localization.GetValueWithUnit(percentageConsidered, Unit.Percent);

		}

		private string RenderTime(DateTime dateTime)
		{
			// MinValue and MaxValue mark unset times and render as NotAvailable.
			if (dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue)
			{
				return Localization.NotAvailable;
			}

			return Localization.GetLongDateTimeWithMs(dateTime);
		}

		private IEnumerable<StiVariable> GetPlaceholderValues(
			PQDataSingleRecord rec,
			IDictionary<QuantityType, IList<PQCriteriaResult>> results,
			IDictionary<QuantityType, IList<PQCriteria>> criteria, EN50160ReportSettings settings, IPQCriteriaProvider criteriaProvider, IReportSummary reportSummary)
		{
			PhaseType phase = rec.GetPhaseType();
			// Each entry is one quantity whose limit, measurement and result placeholders the
			// template expects. The signaling entries differ only in the 1 or 2 passed to their
			// additional info.
			var yes = new[]
			{
				new QuantityInfo(QuantityType.Voltage, phase), 
				new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined),
				new QuantityInfo(QuantityType.VoltageUnsymmetryNegative, PhaseType.Undefined),
				new QuantityInfo(QuantityType.CurrentTHD, PhaseType.Undefined),
				new QuantityInfo(QuantityType.Signalling3s, phase, 0, new AdditionalQuantityInfo(0d, 1)),
				new QuantityInfo(QuantityType.Signalling3s, phase, 0, new AdditionalQuantityInfo(0d, 2)),
				new QuantityInfo(QuantityType.MovingITHD, PhaseType.Undefined),
				new QuantityInfo(QuantityType.Signalling3s, phase, 0, new AdditionalQuantityInfo(0d, 1)),
				new QuantityInfo(QuantityType.Signalling3s, phase, 0, new AdditionalQuantityInfo(0d, 2)),
				new QuantityInfo(QuantityType.CurrentTDD, PhaseType.Phase),
			};
			// Variables are streamed quantity by quantity in this order. Enumerating them also
			// updates reportSummary.
			foreach (var qInfo in yes) {
				foreach (var v in GetAllVariablesForQuantity(qInfo, rec, results, criteria, settings,  criteriaProvider,reportSummary)) {
					yield return v;
				}
			}
		}
		
		/// <summary>
		/// For each criterion that matches the quantity and is not excluded, this emits six
		/// variables per suffix: limits, limit percent, measured range and pass/fail. Names follow
		/// "{quantity}_{valueType}{suffix}", for example Voltage_LimitFull. A quantity without
		/// criteria gets NotMeasured or NotAvailable under the Partial, Full and unsuffixed names.
		/// </summary>
		private IEnumerable<StiVariable> GetAllVariablesForQuantity(
			QuantityInfo                          qInfo,
			PQDataSingleRecord                    rec,
			IDictionary<QuantityType, IList<PQCriteriaResult>> results,
			IDictionary<QuantityType, IList<PQCriteria>> criteria, 
			EN50160ReportSettings                 settings,
			IPQCriteriaProvider                   criteriaProvider,
			IReportSummary                        reportSummary)
		{
			// E6000 records produce no CurrentTHD variables. Their moving ITHD variables are
			// renamed to CurrentTHD in CreateVariableForQuantity.
			if (rec.PQRecordProperties.ActualInstrumentUsed.Family == Family.E6000 && qInfo.QuantityType == QuantityType.CurrentTHD) {
				yield break;
			}

			QuantityType     qType    = qInfo.QuantityType;
			var qDef = QuantityDef.FromQuantityInfo(qInfo, 0d);
			string defNA = Localization.NotAvailable;
			string defNM = Localization.GetString("NotMeasured");

			// Criteria match when their quantity definitions, built with a percent of 0, are
			// equal, so every percentage variant of the quantity is kept.
			var results1 = criteria.GetOrDefault(qType).Coalesce((() => new List<PQCriteria>())).Where(c => QuantityDef.FromQuantityInfo(c.QuantityInfo, 0d).Equals(qDef)).ToList();
			bool        firstPass = true;
			double nominalVoltage = criteriaProvider.List.First(x => x.QuantityInfo.QuantityType == QuantityType.Voltage).ReferenceValue;
			if (results1.Count > 0)
			{
				foreach (PQCriteria criteriaIter in results1)
				{
					// Excluded criteria produce no variables. If all criteria are excluded,
					// nothing at all is emitted for this quantity, not even the NotMeasured
					// defaults.
					if (_ignorableCriteriaProvider.GetCriteria(settings.ReportSettingsConnection).IsCriteriaExcluded(criteriaIter, nominalVoltage))
					{
						continue;
					}
					
					double loThreshold = criteriaIter.MinThreshold;
					double hiThreshold = criteriaIter.MaxThreshold;
					// With a positive reference value, the thresholds are percentages of it:
					// reference 230 with -10 and +10 gives 207 to 253. Otherwise the thresholds
					// are used as absolute values.
					if (criteriaIter.ReferenceValue > 0)
					{
						loThreshold = criteriaIter.ReferenceValue * (1 + loThreshold / 100);
						hiThreshold = criteriaIter.ReferenceValue * (1 + hiThreshold / 100);
					}
					// Criteria counting fewer than 100 % of intervals fill the Partial variables;
					// the others fill the Full ones.
					string intervalsType = (criteriaIter.PercentOfIntervalsToConsider < 100) ? "Partial" : "Full";
					string limits = _renderer.RenderValueRange(new Elsalix.PowerView.Common.Range<double>(loThreshold, hiThreshold), criteriaIter.UnitInfo);
					string limitPercent = _renderer.DoubleToString(criteriaIter.PercentOfIntervalsToConsider);

					// When there are no results for the quantity, frequency falls back to the
					// 10-second frequency results.
					IList<PQCriteriaResult> results2 = results.GetOrDefault(qType);
					if (results2 == null)
					{
						if (qType == QuantityType.Frequency)
						{
							results2 = results.GetOrDefault(QuantityType.Frequency10s);
						}
						else if (qType == QuantityType.Signalling3s)
						{
							results2 = results.GetOrDefault(QuantityType.Signalling3s);
						}
					}

					string measResults = defNA;
					string passFail = defNM;
					var resultsFiltered = new List<PQCriteriaResult>();
					if (results2 != null)
					{
						// A result must match the criterion's harmonic number, phase, signaling
						// number and interval percentage.
						var criteriaQDef = QuantityDef.FromQuantityInfo(qInfo, criteriaIter.PercentOfIntervalsToConsider);
						resultsFiltered = results2.Where(r => ResultMatchesCriteria(criteriaQDef, r) && r.PQCriteria.PercentOfIntervalsToConsider == criteriaIter.PercentOfIntervalsToConsider).ToList();
						
						bool allPass = resultsFiltered.All(r => r.Passed);
						if (resultsFiltered.Count > 0)
						{
							UnitInfo unit = resultsFiltered[0].UnitInfo;
							// The measured range runs from the reference plus the most negative
							// error to the reference plus the most positive error, taken over all
							// matching results. For example, 230 with -12 and +8 gives 218 to 238.
							double minVal = resultsFiltered.Min(r => r.MaxNegativeError);
							double maxVal = resultsFiltered.Max(r => r.MaxPositiveError);
							measResults = _renderer.RenderValueRange(new Elsalix.PowerView.Common.Range<double>(criteriaIter.ReferenceValue + minVal, criteriaIter.ReferenceValue + maxVal), unit);
							passFail = allPass ?  Localization.GetString("ReportPassed") : Localization.GetString("ReportFailed");
							// The summary is updated only when matching results exist. Otherwise
							// the texts stay NotMeasured and NotAvailable.
							UpdateConclusion(qType, allPass, reportSummary);
						}
					}

					IEnumerable<string> intervalPostfixes = SystemExtensions.FromSingleItem<string>(intervalsType);
					// The first emitted criterion also fills the unsuffixed names, so the
					// template's generic placeholders show its values.
					if (firstPass) {
                        intervalPostfixes = intervalPostfixes.Concat(SystemExtensions.FromSingleItem<string>(""));
                        firstPass = false;
					}					

					foreach (string intervalPostfix in intervalPostfixes) {
						yield return CreateVariableForQuantity(qInfo, "Limit", intervalPostfix, limits, rec);
						yield return CreateVariableForQuantity(qInfo, "LimitMax", intervalPostfix, _renderer.DoubleToString(hiThreshold), rec);
						yield return CreateVariableForQuantity(qInfo, "LimitMin", intervalPostfix, _renderer.DoubleToString(loThreshold), rec);
						yield return CreateVariableForQuantity(qInfo, "LimitPercent", intervalPostfix, limitPercent, rec);
						yield return CreateVariableForQuantity(qInfo, "Meas", intervalPostfix, measResults, rec);
						yield return CreateVariableForQuantity(qInfo, "Result", intervalPostfix, passFail, rec);
					}
				}
			}
			else
			{
				// Defaults are emitted for every name variant, so no template placeholder for this
				// quantity is left unresolved.
				foreach (string intervalsType in new[]{"Partial", "Full", ""})
				{
					
					yield return CreateVariableForQuantity(qInfo, "Result", intervalsType, defNM, rec);
					foreach (string valueType in new string[] { "Limit", "LimitMax", "LimitMin", "LimitPercent", "Meas" })
					{
						yield return CreateVariableForQuantity(qInfo, valueType, intervalsType, defNA, rec);
					}
				}
			}
        }

		/// <summary>
		/// The quantity type is not compared, because callers pass results already grouped by type.
		/// An Undefined phase type on either side matches any phase, and signaling numbers count
		/// only for Signalling3s results.
		/// </summary>
		private static bool ResultMatchesCriteria(QuantityDef other, PQCriteriaResult r)
		{
            var defInfo = QuantityDef.FromQuantityInfo(r.QuantityInfo, r.PQCriteria.PercentOfIntervalsToConsider);

            // For two to match, they have to have the same num of harmonics, percent of intervals and either phase or
            // signaling number..... or be of phase type unknown.......
            bool harmEq = defInfo.HarmNo == other.HarmNo;
			bool percEq = defInfo.PercentIntervals == other.PercentIntervals;
			bool phaseEq = defInfo.PhaseType == other.PhaseType || defInfo.PhaseType == PhaseType.Undefined || other.PhaseType == PhaseType.Undefined;
			bool signEq =
                defInfo.QuantityType != QuantityType.Signalling3s ||
                defInfo.SignalingNumber == other.SignalingNumber;

            return harmEq && percEq && phaseEq && signEq;
		}
		
		private StiVariable CreateVariableForQuantity(QuantityInfo qInfo, string valueType, string suffix, string value, PQDataSingleRecord rec)
		{
			// E6000 moving ITHD variables are published under the CurrentTHD name, matching the
			// chart naming in AddTrendCharts.
			if (rec.PQRecordProperties.ActualInstrumentUsed.Family == Family.E6000
			    && qInfo.QuantityType == QuantityType.MovingITHD)
			{
				qInfo = new QuantityInfo(QuantityType.CurrentTHD, PhaseType.Undefined);
			}
			QuantityType qType = qInfo.QuantityType;
			if (qType == QuantityType.Signalling3s)
				qType = QuantityType.Signalling3s;
			string name = EnumHelper<QuantityType>.ToString(qType);
			// The signaling index is appended to the quantity name so the variables of the two
			// signaling channels stay apart.
			if (qType == QuantityType.Signalling3s)
				name += qInfo.AdditionalInfo.SignalingIndex.ToString();
			// For example, valueType Meas with suffix Partial gives "{name}_MeasPartial", and an
			// empty suffix gives "{name}_Meas".
			return new StiVariable("", "{0}_{1}{2}".FormatWith(name, valueType, suffix), value);
		}
		
		/// <summary>
		/// The requirement comes from the first VoltageTHD criterion's maximum threshold, with one
		/// value and one status per phase number. Returns null when no THD criterion exists; with a
		/// criterion but no results, the row holds only its requirement.
		/// </summary>
		private EN50160HarmonicRow GetThdRow(IDictionary<QuantityType, IList<PQCriteriaResult>> resultsDict, IDictionary<QuantityType, IList<PQCriteria>> criteriaDict, IReportSummary reportSummary)
		{
			PQCriteria criteria = criteriaDict.GetOrDefault(QuantityType.VoltageTHD)?.FirstOrDefault();
			
			if (criteria == null) {
				return null;
			}
			
			var row = new EN50160HarmonicRow()
			{
				HarmNo = Localization.GetString("THD"), Requirement = "< " + _renderer.DoubleToString(criteria.MaxThreshold) + " %" 
			};

			foreach (PQCriteriaResult r in resultsDict.GetOrDefault(QuantityType.VoltageTHD).Coalesce((() => new List<PQCriteriaResult>())))
			{
				var value = _renderer.DoubleToString(r.MaxPositiveError) + " %";
				// Failed statuses are colored; passed ones stay plain.
				var pfString =  r.Passed ? Localization.GetString("ReportPassed") : Localization.GetString("ReportFailed").ColoredStatusString(false);
				row.SetValue(r.QuantityInfo.PhaseNumber, value);
				row.SetPassFail(r.QuantityInfo.PhaseNumber, pfString);
				
				UpdateConclusion(QuantityType.VoltageTHD, r.Passed, reportSummary);
				
			}
			
			
			return row;
		}

		/// <summary>
		/// Returns one row per daily batch for the given signaling index. For each phase channel,
		/// the day's value is the aggregate count's share of the aggregate plus limit count,
		/// checked against the signaling criterion's interval percentage. Rows are shared across
		/// phases, with one cell per phase number.
		/// </summary>
		private IEnumerable<EN50160SignallingRow> GetSignalling(
			PQDataSingleRecord rec,
			int signallingNr,
			IDictionary<QuantityType, IList<PQCriteria>> criteriaDict, IReportSummary reportSummary)
		{
			IEnumerable<PQChannel> channels = rec.PQRecord.PQChannels.Where(x =>
				x.QuantityInfo.QuantityType == QuantityType.Signaling &&
				x.QuantityInfo.AdditionalInfo.SignalingIndex == signallingNr &&
				x.QuantityInfo.PhaseType == PhaseType.Phase);
				
			IDictionary<int, EN50160SignallingRow> rows = new Dictionary<int, EN50160SignallingRow>();

			int halfIntervalHours = (int) rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
			DateTime[] times = rec.PQTimeAxis.ActualDateTime;
			// An empty time axis returns no rows before any daily batching is attempted.
			if (times.Length == 0)
			{
				return Array.Empty<EN50160SignallingRow>();
			}

			// Groups the record's samples into one-day batches spanning the first to the last time
			// stamp.
			GroupedBatchIndexProvider dailyBatchProvider = new GroupedBatchIndexProvider(
				new PQTimeAxis(times),
				new BatchIndexTrimmer(TimeSpan.FromDays(1), halfIntervalHours),
				new TimeRange(rec.PQTimeAxis.ActualDateTime.FirstOrDefault(), rec.PQTimeAxis.ActualDateTime.Last()),
				new GroupingFunction(TimeSpan.FromDays(1)), true, false, false);
			// The aggregator's timeline has one entry per daily batch, and that entry count drives
			// the row loop.
			RecordIntervalAggregator fromDailyProvider = new RecordIntervalAggregator(dailyBatchProvider, new TimeSpan(1, 0, 0, 0));
			
			
			foreach (PQChannel chan in channels)
			{
				// Both series are indexed like the record's time axis, so batch indexes select
				// each day's samples.
				var allData = chan.PQMeasurements.FirstOrDefault(x => x.IntervalType == IntervalType.OneDayAggregate).AsArray;
				var limitData = chan.PQMeasurements.FirstOrDefault(x => x.IntervalType == IntervalType.SignalLimitHalfAgg).AsArray;

				DateTime[] newTimes = fromDailyProvider.GetTimeLine();

				var currentIndexes = dailyBatchProvider.GetAllBatchIndexes();
				
				for (int time = 0; time < newTimes.Length; ++time)
				{
					// A day's samples are the contiguous range from the batch's first to its last
					// index; indexes 144 to 287 give start 144 and count 144.
					int start = currentIndexes[time].First().Index;
					int count = currentIndexes[time].Last().Index - start + 1;
					DateTime timeKey = currentIndexes[time].Last().Time;
					float allDataFromDay = allData.Skip(start).Take(count).Sum();
					float limitDataFromDay = limitData.Skip(start).Take(count).Sum();

					string startTime = "";

					// The first row starts at the record start. Later rows start at the previous
					// batch's last time stamp, so consecutive rows share a boundary.
					if (time == 0)
					{
						startTime = rec.PQRecordProperties.ActualStartTime.ToString(CultureInfo.CurrentCulture);
					}
					else
					{
						DateTime key = currentIndexes[time - 1].Last().Time;
						startTime = key.ToString(CultureInfo.CurrentCulture);
					}
					
					// The first channel to reach a day creates its row with frequency and times.
					// Later phases only add their own cell.
					if (!rows.TryGetValue(time, out EN50160SignallingRow item)) {
						item = new EN50160SignallingRow()
						{
							SignallingFrequency = chan.QuantityInfo.AdditionalInfo.SignalingFrequency + " " + Localization.GetUnit(Unit.Hertz),
							StartTime = startTime,
							StopTime = timeKey.ToString(CultureInfo.CurrentCulture)					
						};
						rows.Add(time, item);
					}

					// For example, 140 from the daily aggregate and 4 from the limit series give
					// 140 / 144 * 100 = 97.22 %. When both sums are 0, the float division yields
					// NaN, and NaN fails the comparison below.
					double value = allDataFromDay / (allDataFromDay + limitDataFromDay) * 100f;
					item.SetValue(chan.QuantityInfo.PhaseNumber, _renderer.DoubleToString(value) + " %");
				
					KeyValuePair<QuantityType, IList<PQCriteria>> criteria = criteriaDict.FirstOrDefault(x => x.Key == QuantityType.Signaling);
				
					// The threshold is the interval percentage of the first Signaling criterion. A
					// day passes when its share reaches that threshold.
					double percentCrit = criteria.Value.Select(x => x.PercentOfIntervalsToConsider).First();
					if (value >= percentCrit)
					{
						item.SetPassFail(chan.QuantityInfo.PhaseNumber, Localization.GetString("En50160Passed"));
						UpdateConclusion(chan.QuantityInfo.QuantityType, true, reportSummary);
					}
					else
					{
						item.SetPassFail(chan.QuantityInfo.PhaseNumber, Localization.GetString("En50160Failed"));
						UpdateConclusion(chan.QuantityInfo.QuantityType, false, reportSummary);
					}
				}
			}

			// Rows are returned in order of their Index property, not in insertion order.
			return rows.Select(x => x.Value).OrderBy(x => x.Index);
		}

		/// <summary>
		/// Interharmonic rows carry measured values per phase but no requirement or pass/fail. Each
		/// row marks INTHD as measured in the summary.
		/// </summary>
		private IEnumerable<EN50160HarmonicRow> GetInterHarmonics(IDictionary<QuantityType, IList<PQCriteriaResult>> resultsDict, IDictionary<QuantityType, IList<PQCriteria>> criteriaDict, IReportSummary reportSummary)
		{
			IList<PQCriteria> harmonicCrit = criteriaDict.GetOrDefault(QuantityType.INTHD);

			if (harmonicCrit is null)
			{
				yield break;
			}

			// One criterion per harmonic number, in ascending order. Each row's results are
			// matched against that criterion ignoring phase.
			PQCriteria[] harmonicCriteriaList = harmonicCrit.Distinct(v => v.QuantityInfo.HarmonicNumber).OrderBy(v => v.QuantityInfo.HarmonicNumber).ToArray();

			if (harmonicCriteriaList.Length == 0)
			{
				yield break;
			}

			harmonicCriteriaList.Sort(i => i.QuantityInfo.HarmonicNumber);
			
			IList<PQCriteriaResult> resultList = resultsDict.GetOrDefault(QuantityType.INTHD).Coalesce(() => new List<PQCriteriaResult>());			 
			
			int[] resultHarmonics = harmonicCriteriaList.Select(v => v.QuantityInfo.HarmonicNumber).ToArray();
			
			foreach (var hNo in resultHarmonics)
			{
				var row = new EN50160HarmonicRow(hNo);
				PQCriteria i = harmonicCriteriaList.First(c => c.QuantityInfo.HarmonicNumber == hNo);
				QuantityDef criteriaDefinition = QuantityDef.FromQuantityInfo(i.QuantityInfo, i.PercentOfIntervalsToConsider);
				PQCriteriaResult[] results = resultList.Where(r => QuantityDef.FromQuantityInfo(r.QuantityInfo, r.PQCriteria.PercentOfIntervalsToConsider).MatchesExceptPhase(criteriaDefinition)).ToArray();

				foreach (PQCriteriaResult r in results)
				{
					if (r != null)
					{
						int phaseNo = r.QuantityInfo.PhaseNumber;
						string value = _renderer.DoubleToString(r.MaxPositiveError) + " %";
						row.SetValue(phaseNo, value);
					}
				}

				reportSummary.SetMeasured(QuantityType.INTHD);
				yield return row;
			}
		}

		/// <summary>
		/// The THD row comes first, then one row per distinct voltage harmonic number, each with a
		/// requirement and with values and statuses per phase.
		/// </summary>
		private IEnumerable<EN50160HarmonicRow> GetHarmonics(IDictionary<QuantityType, IList<PQCriteriaResult>> resultsDict, IDictionary<QuantityType, IList<PQCriteria>> criteriaDict, IReportSummary reportSummary)
		{
			EN50160HarmonicRow row = GetThdRow(resultsDict,  criteriaDict, reportSummary);
			
			if (row != null)
			{
				yield return row;
			}
			
			IList<PQCriteria> harmonicCrit = criteriaDict.GetOrDefault(QuantityType.VoltageHarmonic);

			if (harmonicCrit is null)
			{
				yield break;
			}

			PQCriteria[] harmonicCriteriaList = harmonicCrit.Distinct(v => v.QuantityInfo.HarmonicNumber).OrderBy(v => v.QuantityInfo.HarmonicNumber).ToArray();

			if (harmonicCriteriaList.Length == 0)
			{
				yield break;
			}

			harmonicCriteriaList.Sort(i => i.QuantityInfo.HarmonicNumber);
			
			IList<PQCriteriaResult> resultList = resultsDict.GetOrDefault(QuantityType.VoltageHarmonic).Coalesce(() => new List<PQCriteriaResult>());			 
			
			int[] resultHarmonics = harmonicCriteriaList.Select(v => v.QuantityInfo.HarmonicNumber).ToArray();
			

			foreach (var hNo in resultHarmonics)
			{
				var harmonicRow = new EN50160HarmonicRow(hNo);
				PQCriteria i = harmonicCriteriaList.First(c => c.QuantityInfo.HarmonicNumber == hNo);
				QuantityDef criteriaDefinition = QuantityDef.FromQuantityInfo(i.QuantityInfo, i.PercentOfIntervalsToConsider);
				PQCriteriaResult[] results = resultList.Where(r => QuantityDef.FromQuantityInfo(r.QuantityInfo, r.PQCriteria.PercentOfIntervalsToConsider).MatchesExceptPhase(criteriaDefinition)).ToArray();

				harmonicRow.Requirement = "< " + _renderer.DoubleToString(i.MaxThreshold) + " %";
				
				foreach (PQCriteriaResult r in results)
				{
					int phaseNo = r.QuantityInfo.PhaseNumber;
					string status = r.Passed ?  Localization.GetString("ReportPassed") : Localization.GetString("ReportFailed").ColoredStatusString(false);
					string value = _renderer.DoubleToString(r.MaxPositiveError) + " %";
					harmonicRow.SetPassFail(phaseNo, status);
					harmonicRow.SetValue(phaseNo, value);
					// Each harmonic's status is recorded under VoltageTHD, the same summary entry
					// the THD row uses.
					UpdateConclusion(QuantityType.VoltageTHD, r.Passed, reportSummary);
				}
				
				yield return harmonicRow;
			}
		}
		
		/// <summary>
		/// The analysis uses a new IgnorableCriteriaProvider instance for the connection type,
		/// separate from the one injected into the generator.
		/// </summary>
		private static IPQAnalysisResults GetAnalysisResults(IPQCriteriaProvider criteriaProvider, IIntervalsProvider intervalsProvider, EN50160ReportSettings settings)
		{
			var calculator = new VoltageQualityCalculator(intervalsProvider, criteriaProvider, new IgnorableCriteriaProvider().GetCriteria(settings.ReportSettingsConnection));
			return calculator.CalculateResults();
		}

		/// <summary>
		/// The criteria saved with the record are used only when there are any and they were saved
		/// for EN 50160. Otherwise the default EN 50160 criteria for the record's analysis settings
		/// are built.
		/// </summary>
		private static IPQCriteriaProvider GetCriteriaProvider(PQDataSingleRecord rec, EN50160ReportSettings reportSettings)
		{
			AnalysisSettings analysisSettings = CriteriaProviderFactory.GetAnalysisSettingsForRecord(rec);
			// The analysis flag is the inverse of the report's ReportSettingsIgnoreInterrupts
			// setting. It is set before either branch, so default and saved criteria both carry
			// it.
			analysisSettings.ShouldIgnoreInterrupts = !reportSettings.ReportSettingsIgnoreInterrupts;
			PQVoltageQualityData voltageQualityData = rec.PQRecord.PQVoltageQualityData;
			IList<PQCriteria> savedCriteria = voltageQualityData.CriteriaList;
			if (savedCriteria.Count == 0 || voltageQualityData.PQStandard != PQStandard.EN50160)
			{
				return new PqCriteriaProvider().GetDefault(analysisSettings, rec);
			}

			return new ListCriteriaProvider(PQStandard.EN50160, analysisSettings, savedCriteria);
		}
	}
}
