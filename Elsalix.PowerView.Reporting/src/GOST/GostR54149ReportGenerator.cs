/*
 * Builds a filled-in voltage-quality report for one measurement record under the GOST standard
 * held in Standard. CreateReportFor chooses a criteria provider and wraps the record's intervals
 * in a GOST-specific provider that applies the flag checker. It then computes the analysis results
 * and loads the embedded template. FillReport registers variables and row data sources on that
 * template. The _passed field is the state these methods share: InitConclusion resets it,
 * UpdateConclusion records pass or fail as the placeholder, unbalance and harmonic sequences are
 * enumerated, and GetConclusions turns it into text. GetConclusions therefore has to run after
 * those sequences have been consumed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.EN50160.Intro;
using Elsalix.PowerView.Reporting.GOST.Resources;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
namespace Elsalix.PowerView.Reporting.GOST {
	public partial class GostReportGenerator : IReportGenerator {

		/// <summary>
		/// Passed to EmbeddedHelper.LoadReportFrom to choose which embedded template is loaded.
		/// </summary>
		public PQStandard Standard { get; } = PQStandard.GOST_P_54149_2010;

		/// <summary>
		/// Supplies extra criteria that GetAnalysisResults hands to the quality calculator
		/// alongside the provider's own criteria.
		/// </summary>
		private readonly IIgnorableCriteriaProvider _ignorableCriteriaProvider;

		public GostReportGenerator(IIgnorableCriteriaProvider ignorableCriteriaProvider) {
			_ignorableCriteriaProvider = ignorableCriteriaProvider;
		}

		/// <summary>
		/// Builds the report of the provider's main record on a worker thread.
		/// </summary>
		public Task<StiReport> CreateReportAsync(IReportRecordProvider recordProvider, object settings) {
			// GetMainRecord is called inside the lambda, so reading the record and building the
			// report both run on the thread-pool thread.
			return Task.Run(() => CreateReportFor(recordProvider.GetMainRecord(), settings));
		}

		/// <summary>
		/// A quantity's conclusion moves from NotMeasured to Passed or Failed. Once it is Failed,
		/// UpdateConclusion never changes it again.
		/// </summary>
		private enum ResultType {
			NotMeasured = 0,
			Passed = 1,
			Failed = 2,
		}
		/// <summary>
		/// Keys are set by InitConclusion. Insertion order decides the order of lines in the
		/// Conclusion variable. The field belongs to the instance, so every report this generator
		/// builds overwrites it.
		/// </summary>
		private IOrderedDictionary<QuantityType, ResultType> _passed;

		public StiReport CreateReportFor(PQDataSingleRecord rec, object settingsObj) {
			// Any settings object that is not a ReportCriteria, including null, falls back to
			// default ReportCriteria.
			ReportCriteria settings = settingsObj as ReportCriteria ?? new ReportCriteria();

            IPQCriteriaProvider criteriaProvider = GetCriteriaProvider(rec, settings);

            // Intervals inside interruptions of a minute or more are not treated as flagged.
            var flagChecker = new GostFlagIntervalChecker(new GostApplicableFlagCodes(rec.GetPhaseWiring()), new RecordMultiphaseEventsProvider.RecordInterruptsProvider(rec).GetMultiphase());
            // The final argument is true when flagged intervals are to be kept. The same intervals
            // provider then feeds the analysis and the event tables in FillReport.
            var intervalsProvider = new GostSpecificIntervalsProvider(
                new VoltageDeviationCalculator(rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage),
                new FullIntervalsProvider(rec, criteriaProvider, flagChecker, new TargetPhaseType(rec), !criteriaProvider.Settings.ShouldIgnoreFlaggedIntervals),
                criteriaProvider);
            // Results are computed before the template is loaded, so an analysis failure stops the
            // method before any report object exists.
            var analysisResults = GetAnalysisResults(intervalsProvider, criteriaProvider);

			EmbeddedHelper.GlobalMakeReportEditable(true);

            var globalizationManager = new GOSTGlobalizationManager(GOSTResources.ResourceManager.BaseName, Localization.CurrentCulture);

			StiReport report = EmbeddedHelper.LoadReportFrom(this.Standard, globalizationManager);
			ReportUtil.UseLocalizedStyle(report);

			Log.WriteLine(this, "Inserting values into placeholders");

			// The record, interval provider, criteria list and results passed here are the only
			// inputs for every placeholder value.
			FillReport(report, rec, intervalsProvider, criteriaProvider.List, analysisResults);

			return report;
		}


		/// <summary>
		/// InitConclusion resets the conclusion state before any getter that calls UpdateConclusion
		/// is enumerated. GetConclusions is added near the end so that it reads the state those
		/// getters left behind.
		/// </summary>
		void FillReport(StiReport report, PQDataSingleRecord rec, IIntervalsProvider intervalsProvider, IEnumerable<PQCriteria> criteria, IPQAnalysisResults results) {
			// Both lookups are keyed by QuantityDef. When two items project to the same key, the
			// later one replaces the earlier one.
			var criteriaDict = GetQDefDictionary(criteria, GetCriteriaQuantityDef);
			var resultsDict = GetQDefDictionary(results.Results, GetResultsQuantityDef);

			var family = rec.PQRecordProperties.ActualInstrumentUsed.Family;
			InitConclusion(family);

			AddReportVariables(report, GetPlaceholderValues(rec, resultsDict, criteriaDict));
			AddReportVariables(report, GetEventPlaceholderValues(rec, intervalsProvider));
			AddReportVariables(report, GetAccuracies(rec));
			AddReportVariables(report, GetTableNames(rec));

			// Conclusion updates inside GetHarmonicsOrInterharmonics and GetUnbalance happen only
			// while their sequences are being enumerated. They reach GetConclusions only if the
			// row collection has iterated them by then.
			var harmonicsRowCollection = new ReportRowCollection<HarmonicRow>(GetHarmonics(rec, resultsDict, criteriaDict));
			report.RegData("HarmonicRow", harmonicsRowCollection);

            var interharmonicsRowCollection = new ReportRowCollection<HarmonicRow>(GetInterharmonics(rec, resultsDict, criteriaDict));
			report.RegData("InterHarmonicRow", interharmonicsRowCollection);

			var unbalanceRowCollection = new ReportRowCollection<UnbalanceRow>(GetUnbalance(rec, resultsDict, criteriaDict));
			report.RegData("UnbalanceRow", unbalanceRowCollection);

			var voltageRowCollection = new ReportRowCollection<VoltageRow>(GetVoltages(rec, resultsDict));
			report.RegData("VoltageRow", voltageRowCollection);

			AddReportVariables(report, EnumerableHelper.FromSingleItem(GetConclusions()));
			// The indexer only looks up a variable named NotesVisible, so the loaded template has
			// to define it already.
			report.Dictionary.Variables["NotesVisible"].ValueObject = IntervalsShouldBeFlagged(rec);
		}

		/// <summary>
		/// For the record family tested below, the two unbalance conclusion slots use the Pst and
		/// Plt keys in place of U1 and U2. FormatConclusion maps them back to the U1 and U2 texts.
		/// </summary>
		void InitConclusion(Family family) {
			var umType = QuantityType.ConclusionU1;
			var udinType = QuantityType.ConclusionU2;
			if (family == Family.PowerQ4Plus) {
				umType = QuantityType.ConclusionPst;
				udinType = QuantityType.ConclusionPlt;
			}
			_passed = new OrderedDictionary<QuantityType, ResultType> {
				{ QuantityType.VoltageDeviationPerc, ResultType.NotMeasured },
				{ QuantityType.BasicFrequency, ResultType.NotMeasured },
				{ umType, ResultType.NotMeasured },
				{ udinType, ResultType.NotMeasured },
				{ QuantityType.LineVoltageDistortion, ResultType.NotMeasured },
				{ QuantityType.VoltageHarmonic, ResultType.NotMeasured },
				{ QuantityType.FlickerPST, ResultType.NotMeasured },
				{ QuantityType.FlickerPLT, ResultType.NotMeasured },
			};
		}

		/// <summary>
		/// Produces T1Title to T11Title. Text comes from resource keys with a suffix chosen by
		/// phase type: for i = 3 on a line-wired record the key is T3Line. Any phase type other
		/// than Phase uses the Line resources.
		/// </summary>
		IEnumerable<StiVariable> GetTableNames(PQDataSingleRecord rec) {
			var phaseType = rec.GetPhaseType();
			var phaseTableName = phaseType == PhaseType.Phase ? "Phase" : "Line";

			for (int i = 1; i <= 11; i++) {
				var titleName = string.Format("T{0}Title", i);
				var tableTitle = GOSTResourcesByPhaseType.ResourceManager.GetString(string.Format("T{0}{1}", i, phaseTableName));
				yield return new StiVariable("", titleName, tableTitle);
			}
		}

		/// <summary>
		/// Returns true when a non-system sub-event starts or ends inside a run of closely spaced
		/// timestamps. An event that starts before a run and ends after it does not meet this test.
		/// </summary>
		bool IntervalsShouldBeFlagged(PQDataSingleRecord rec) {
			var events = rec.PQRecord.GetAllSubEvents().Where(e => !e.IsEventTypeSystem).ToList();
			if (events.Count == 0) {
				return false;
			}

			// The threshold is compared with TotalSeconds, so the interval duration is used as
			// seconds. With a 600 s interval, neighbouring timestamps less than 900 s apart join
			// one group.
			var interval = rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration * 1.5;

			// Example with 600 s spacing: timestamps 10:00, 10:10, 10:20 and 11:00 form the groups
			// 10:00–10:20 and 11:00–11:00, because the 40-minute gap splits them.
			var adjacentGroups = rec.PQTimeAxis.ActualDateTime.OrderBy(i => i).GroupAdjacentValues((a, b) => (b - a).TotalSeconds < interval);
			foreach (var g in adjacentGroups) {
				foreach (var e in events) {
					if (e.StartTime >= g.From && e.StartTime <= g.To ||
						e.EndTime   >= g.From && e.EndTime   <= g.To) {
						return true;
					}
				}
			}

			return false;
		}

		void AddReportVariables(StiReport report, IEnumerable<StiVariable> variables) {
			foreach (var variable in variables) {

				Log.WriteLine(this, "- placeholder [", variable.Name, "], value: [", variable.Value, "]");
				// Adding to the dictionary relies on each variable name being new to the template
				// dictionary.
				report.Dictionary.Variables.Add(variable);
			}
		}

		StiVariable GetConclusions() {
			// NotMeasured entries are skipped. When nothing was measured, the Conclusion variable
			// is an empty string.
			var conclusionsStrArray = _passed.Where(kvp => kvp.Value != ResultType.NotMeasured).Select(FormatConclusion);

			// The report renders the HTML break tags between conclusion lines.
			var conclusionStr = string.Join("<br><br>", conclusionsStrArray);
			return new StiVariable("", "Conclusion", conclusionStr);
		}

		string FormatConclusion(KeyValuePair<QuantityType, ResultType> kvp) {
			var conclusion = kvp.Value == ResultType.Passed ? "Passed" : "Failed";
			var type = kvp.Key;
			if (kvp.Key == QuantityType.ConclusionPst) {
				type = QuantityType.ConclusionU1;
			}
			if (kvp.Key == QuantityType.ConclusionPlt) {
				type = QuantityType.ConclusionU2;
			}
			// The resource key joins the enum name and the outcome. For ConclusionU1 that passed,
			// the key is GostConclusionConclusionU1Passed. A missing resource yields
			// Localization.NotAvailable.
			var conclusionText = Localization.GetString("GostConclusion" + type + conclusion) ?? Localization.NotAvailable;
			return "- " + conclusionText + ";";
		}

		/// <summary>
		/// A later item with an equal key overwrites an earlier one, so the dictionary holds at
		/// most one item per QuantityDef.
		/// </summary>
		static IDictionary<QuantityDef, T> GetQDefDictionary<T>(IEnumerable<T> items, Func<T, QuantityDef> projection) {
			var dict = new Dictionary<QuantityDef, T>();
			foreach (var item in items) {
				dict[projection(item)] = item;
			}

			return dict;
		}

		static QuantityDef GetResultsQuantityDef(PQCriteriaResult r) {
			// The key takes its percent of intervals from the result's criteria. A lookup must set
			// the same fields, such as PercentIntervals 95 or 100, to find it.
			var qDef = QuantityDef.FromQuantityInfo(r.QuantityInfo, r.PQCriteria.PercentOfIntervalsToConsider);
			Log.WriteLine("Result: ", r.ToString(), ", QuantityDef: ", qDef.ToString());
			return qDef;
		}

		static QuantityDef GetCriteriaQuantityDef(PQCriteria c) {
			var qDef = QuantityDef.FromQuantityInfo(c.QuantityInfo, c.PercentOfIntervalsToConsider);
			Log.WriteLine("Criteria: ", c.ToString(), ", QuantityDef: ", qDef.ToString());
			return qDef;
		}

		/// <summary>
		/// The values are fixed and do not depend on the record. The format picks the decimals
		/// shown: 0.15 with 0.00 becomes ±0.15, and 5 with 0 becomes ±5.
		/// </summary>
		IEnumerable<StiVariable> GetAccuracies(PQDataSingleRecord rec) {
			yield return new StiVariable("", "T1AccuracyActual", "±{0:0.0}".FormatWith(0.1));
			yield return new StiVariable("", "T2AccuracyActual", "±{0:0.00}".FormatWith(0.01));
			yield return new StiVariable("", "T3AccuracyActual", "±{0:0.00}".FormatWith(0.15));
			yield return new StiVariable("", "T4KuLT", "±{0:0}".FormatWith(1));
			yield return new StiVariable("", "T4KuGT", "±{0:0}".FormatWith(1));
			yield return new StiVariable("", "T4UdinLT", "±{0:0.00}".FormatWith(0.05));
			yield return new StiVariable("", "T4UdinGT", "±{0:0}".FormatWith(5));
			yield return new StiVariable("", "T5KuLT", "±{0:0}".FormatWith(1));
			yield return new StiVariable("", "T5KuGT", "±{0:0}".FormatWith(1));
			yield return new StiVariable("", "T5UdinLT", "±{0:0.00}".FormatWith(0.05));
			yield return new StiVariable("", "T5UdinGT", "±{0:0}".FormatWith(5));
			yield return new StiVariable("", "T6KuLT", "±{0:0}".FormatWith(1));
			yield return new StiVariable("", "T6KuGT", "±{0:0}".FormatWith(1));
			yield return new StiVariable("", "T6UdinLT", "±{0:0.00}".FormatWith(0.05));
			yield return new StiVariable("", "T6UdinGT", "±{0:0}".FormatWith(5));
			yield return new StiVariable("", "T7AccuracyActual", "±{0:0}".FormatWith(5));
			yield return new StiVariable("", "T8AccuracyActual", "±{0:0}".FormatWith(5));
			yield return new StiVariable("", "T9UAccuracyActual", "±{0:0.0}".FormatWith(0.2));
			yield return new StiVariable("", "T9PeriodAccuracyActual", "±{0:0}".FormatWith(1));
			yield return new StiVariable("", "T10UAccuracyActual", "±{0:0.0}".FormatWith(0.2));
			yield return new StiVariable("", "T10PeriodAccuracyActual", "±{0:0}".FormatWith(1));
			yield return new StiVariable("", "T11UAccuracyActual", "±{0:0.0}".FormatWith(0.2));
			yield return new StiVariable("", "T11PeriodAccuracyActual", "±{0:0}".FormatWith(1));
		}

		IEnumerable<StiVariable> GetEventPlaceholderValues(PQDataSingleRecord rec, IIntervalsProvider intervalsProvider) {
			// The two format slots take the 1-based row and column of the count grid. Row 2,
			// column 3 of the dip table gives T10DipDur23.
			var eventTypesWithTableNames = new[] {
				Tuple.Create(EventType.Swell, "T9SwellDur{0}{1}"),
				Tuple.Create(EventType.Dip, "T10DipDur{0}{1}"),
				Tuple.Create(EventType.Interruption, "T11IntDur{0}{1}")
			};


			foreach (var x in eventTypesWithTableNames) {
				foreach (var v in GetSingleEventTypeTableValues(rec, x.Item1, x.Item2, intervalsProvider)) {
					yield return v;
				}
			}


			// Only interruption sub-events count. Milliseconds are divided by 1000 to give
			// seconds, and DefaultIfEmpty makes the maximum zero when there are none.
			var maxTransientDuration = rec.PQRecord.GetAllSubEvents()
				.Where(e => e.Type == EventType.Interruption)
				.Select(e => e.DurationMs).DefaultIfEmpty().Max() / 1000;
			yield return new StiVariable("", "T11IntDurMax", maxTransientDuration.ToString("0.0"));
		}

		IEnumerable<StiVariable> GetSingleEventTypeTableValues(PQDataSingleRecord rec, EventType type, string tableName, IIntervalsProvider intervalsProvider) {
			// A default GOST criteria provider for the record's instrument family supplies the
			// duration and residual-voltage class bounds for each event type.
			var gostCriteriaProvider = new GOSTP54149DefaultCriteriaProvider(rec.PQRecordProperties.ActualInstrumentUsed.Family);
			var durationClasses = gostCriteriaProvider.GetEventDurationClassesInMs(type);
			var residualVoltageClasses = gostCriteriaProvider.GetEventResidualVoltageClassesInPercent(type);
			var calculator = new VoltageQualityEventCounter(rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage, durationClasses, residualVoltageClasses);
			var counts = calculator.GetEventCountsForType(intervalsProvider.GetEvents(), type);
			// GetUpperBound gives the last index of each dimension, so every cell of the count
			// grid becomes a variable.
			for (int i = 0; i <= counts.GetUpperBound(0); i++) {
				for (int j = 0; j <= counts.GetUpperBound(1); j++) {
					yield return new StiVariable("", tableName.FormatWith(i + 1, j + 1), counts[i, j]);
				}
			}
		}


		IEnumerable<StiVariable> GetPlaceholderValues(PQDataSingleRecord rec, IDictionary<QuantityDef, PQCriteriaResult> results, IDictionary<QuantityDef, PQCriteria> criteria) {
			// The loops use indices 1 to 3 only, so these map to suffixes A, B and C, and N is
			// never used.
			char[] sub = new char[] { 'N', 'A', 'B', 'C' };

			var phase = rec.GetPhaseType();
			if (phase != PhaseType.Line) {
				phase = PhaseType.Phase; // only phase or line is expected, so make sure it's not Both as that could result in a weird report with dual labels.
			}

			for (int i = 1; i <= 3; i++) {
				var voltage = Localization.GetString(string.Format("{0}Voltage{1}", phase, i));
				yield return new StiVariable("", string.Format("PhaseVoltage{0}", sub[i]), voltage);

				var phaseLetter = Localization.GetString(string.Format("{0}{1}", phase, i));
				yield return new StiVariable("", string.Format("Phase{0}", sub[i]), phaseLetter);

				// Voltage deviation results are keyed by phase type and phase number at 100
				// percent. Criteria are keyed without a phase, so one limit applies to all three
				// phases.
				var posResult = results.GetOrDefault(new QuantityDef { QuantityType = QuantityType.VoltagePositiveDeviationPerc, PhaseType = phase, PhaseNo = i, PercentIntervals = 100 });
				var negResult = results.GetOrDefault(new QuantityDef { QuantityType = QuantityType.VoltageNegativeDeviationPerc, PhaseType = phase, PhaseNo = i, PercentIntervals = 100 });
				var posCriteria = criteria.GetOrDefault(new QuantityDef { QuantityType = QuantityType.VoltagePositiveDeviationPerc, PercentIntervals = 100 });
				var negCriteria = criteria.GetOrDefault(new QuantityDef { QuantityType = QuantityType.VoltageNegativeDeviationPerc, PercentIntervals = 100 });

				// Null unless both positive and negative results exist.
				var totalT2 = GetVoltageTotalT2(posResult, negResult);

				yield return new StiVariable("", string.Format("T1U{0}DeltaPosPerc", i), CoalesceValue(posResult, r => r.MaxPositiveError));
				// The negative deviation is shown as the negated MaxPositiveError of the
				// negative-deviation result. A value of 4.2 is placed as -4.2, and the limit is
				// negated the same way.
				yield return new StiVariable("", string.Format("T1U{0}DeltaNegPerc", i), CoalesceValue(negResult, r => -r.MaxPositiveError));
				yield return new StiVariable("", string.Format("T1U{0}DeltaPosLimit", i), CoalesceValue(posCriteria, r => r.MaxThreshold));
				yield return new StiVariable("", string.Format("T1U{0}DeltaNegLimit", i), CoalesceValue(negCriteria, r => -r.MaxThreshold));

				yield return new StiVariable("", string.Format("T1U{0}T2Perc", i), CoalesceValue(totalT2, v => v.Value));

				// Both directions update one conclusion entry, so a failure in either direction
				// for any phase marks voltage deviation as failed.
				UpdateConclusion(QuantityType.VoltageDeviationPerc, posResult);
				UpdateConclusion(QuantityType.VoltageDeviationPerc, negResult);

				var pairs = new Tuple<string, QuantityType>[] {
					Tuple.Create("T7Pst{0}", QuantityType.FlickerPST),
					Tuple.Create("T8Plt{0}", QuantityType.FlickerPLT),
				};

				foreach (var p in pairs) {
					var template = p.Item1;
					var qty = p.Item2;

					// Flicker results are looked up by phase number only, with no phase type.
					var result = results.GetOrDefault(new QuantityDef { QuantityType = qty, PhaseNo = i, PercentIntervals = 100 });

					yield return new StiVariable("", template.FormatWith(i), CoalesceValue(result, r => r.MaxPositiveError));

					UpdateConclusion(qty, result);
				}
			}

			var limits = new Tuple<string, QuantityType>[] {
				Tuple.Create("T7PstLimit", QuantityType.FlickerPST),
				Tuple.Create("T8PltLimit", QuantityType.FlickerPLT),
			};

			foreach (var p in limits) {
				var placeholder = p.Item1;
				var qty = p.Item2;

				var criteriaResult = criteria.GetOrDefault(new QuantityDef { QuantityType = qty, PercentIntervals = 100 });

				yield return new StiVariable("", placeholder, CoalesceValue(criteriaResult, val => val.MaxThreshold));
			}

			var percentsToConsider = new int[] { 95, 100 };
			// pctIndex 1 means 95 percent and 2 means 100 percent. T-value names use the index
			// (T2FT1), while value names use the percent (T2FPos95).
			for (int pctIndex = 1; pctIndex <= 2; pctIndex++) {
				var pct = percentsToConsider[pctIndex - 1];

				// The frequency criteria are held as the frequency quantity (PQ's GOST criteria).
				var freqCriteria = criteria.GetOrDefault(new QuantityDef { QuantityType = QuantityType.Frequency, PercentIntervals = pct });
				PQCriteriaResult freqResult = null;
				// Takes the first result found in this order: ten-second frequency, then
				// frequency, then basic frequency. freqResult stays null if none is present.
				foreach (QuantityType type in new[] { QuantityType.Frequency10s, QuantityType.Frequency, QuantityType.BasicFrequency }) {
					freqResult = results.GetOrDefault(new QuantityDef { QuantityType = type, PercentIntervals = pct });
					if (freqResult != null) {
						break;
					}
				}
				var t = CalculateT(freqResult);

				yield return new StiVariable("", string.Format("T2FT{0}", pctIndex), CoalesceValue(t, v => v.Value));
				yield return new StiVariable("", string.Format("T2FPos{0}", pct), CoalesceValue(freqResult, r => r.MaxPositiveError));
				yield return new StiVariable("", string.Format("T2FNeg{0}", pct), CoalesceValue(freqResult, r => r.MaxNegativeError));
				yield return new StiVariable("", string.Format("T2FPos{0}Limit", pct), CoalesceValue(freqCriteria, r => r.MaxThreshold));
				// The lower frequency limit is the criteria's MinThreshold, paired with
				// MaxNegativeError on the line before.
				yield return new StiVariable("", string.Format("T2FNeg{0}Limit", pct), CoalesceValue(freqCriteria, r => r.MinThreshold));

				UpdateConclusion(QuantityType.BasicFrequency, freqResult);

				// Ku, the voltage THD, is held as the voltage THD quantity in criteria and results.
				var kuCriteria = criteria.GetOrDefault(new QuantityDef { QuantityType = QuantityType.VoltageTHD, PercentIntervals = pct });
				yield return new StiVariable("", string.Format("T4K{0}Limit", pct), CoalesceValue(kuCriteria, r => r.MaxThreshold));

				for (int i = 1; i <= 3; i++) {
					var phaseChar = sub[i];
					// Ku results are keyed per phase with the normalised phase type. Each one
					// updates the line voltage distortion conclusion.
					var udinResult = results.GetOrDefault(new QuantityDef { QuantityType = QuantityType.VoltageTHD, PhaseNo = i, PhaseType = phase, PercentIntervals = pct });
					var udinT = CalculateT(udinResult);

					yield return new StiVariable("", string.Format("T4KU{0}{1}T{2}", pct, phaseChar, pctIndex), CoalesceValue(udinT, v => v.Value));
					yield return new StiVariable("", string.Format("T4KU{0}{1}", pct, phaseChar), CoalesceValue(udinResult, r => r.MaxPositiveError));

					UpdateConclusion(QuantityType.LineVoltageDistortion, udinResult);
				}

				yield return new StiVariable("", "Permissable_Value", string.Format("{0:N2}", 5d));
			}
		}

		/// <summary>
		/// Builds one row per day group with the percentage of intervals outside limits for each
		/// phase. First throws if a phase has no positive or negative deviation result.
		/// </summary>
		List<VoltageRow> GetVoltages(PQDataSingleRecord rec, IDictionary<QuantityDef, PQCriteriaResult> results) {
			var dates = rec.PQTimeAxis.ActualDateTime;
			var phaseCount = rec.GetPhaseCount();
			double percentage;
			var allRows = new List<VoltageRow>();
			for (int i = 1; i <= phaseCount; i++) {
				// Deltas are sorted by OriginalIndex and then paired with timestamps by position
				// in Zip, so the n-th delta goes with the n-th timestamp.
				var orderedDeltas = results.First(x => x.Key.QuantityType == QuantityType.VoltagePositiveDeviationPerc && x.Key.PhaseNo == i).Value.AllDeltas.OrderBy(x => x.OriginalIndex);
				var filteredOrderedPositiveDeltas = results.First(x => x.Key.QuantityType == QuantityType.VoltagePositiveDeviationPerc && x.Key.PhaseNo == i).Value.AllOutOfLimitDeltas.Where(x => x.Value > x.MaxThreshold).OrderBy(x => x.OriginalIndex);
				var filteredOrderedNegativeDeltas = results.First(x => x.Key.QuantityType == QuantityType.VoltageNegativeDeviationPerc && x.Key.PhaseNo == i).Value.AllOutOfLimitDeltas.Where(x => x.Value > x.MaxThreshold).OrderBy(x => x.OriginalIndex);
				// The group key is the day of the month only, after the 10 ms shift below.
				var groupedDates = dates.Zip(orderedDeltas, (date, value) => new { date, value }).GroupBy(x => {
					var date = x.date;
					date = date.AddMilliseconds(-10); // minus 10ms due to rounding issues (2014.07.01 00:24:59.99 => 2014.07.02 00:02:00.00) we will take x.date as (2014.07.01 00:24:59.99 - 10ms =  2014.07.01 00:24:59.99)
					return date.Day;
				}).ToList();

				var n = 0;
				foreach (var singleValue in groupedDates) {
					VoltageRow row;
					// Rows are shared between phases when a group's first timestamp equals a row's
					// StartTime. Later phases then fill their own column of the row that phase 1
					// created.
					if (allRows.Any(x => x.StartTime.Equals(singleValue.First().date))) {
						row = allRows.First(x => x.StartTime.Equals(singleValue.First().date));
					} else {
						row = new VoltageRow();
						allRows.Add(row);
						row.StartTime = singleValue.First().date;
						// Every group but the last ends at 23:59:59 of its day. The last one ends
						// at the record's actual stop time.
						if (n != groupedDates.Count - 1) {
							row.EndTime = singleValue.First().date.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
						} else {
							row.EndTime = rec.PQRecordProperties.ActualStopTime;
						}
					}
					// Out-of-limit deltas are matched to the day group through OriginalIndex. Only
					// entries whose value exceeds their own MaxThreshold are counted.
					var countPositive = (from a in filteredOrderedPositiveDeltas join b in singleValue on a.OriginalIndex equals b.value.OriginalIndex select new { a.OriginalIndex }).ToList().Count;
					var countNegative = (from a in filteredOrderedNegativeDeltas join b in singleValue on a.OriginalIndex equals b.value.OriginalIndex select new { a.OriginalIndex }).ToList().Count;

					// Example: a day of 144 intervals with 3 positive and 4 negative exceedances
					// gives 7 / 144 × 100 = 4.86, stored as "4.86".
					percentage = ((double)(countPositive + countNegative) / singleValue.Count()) * 100;
					row.SetValue(i, percentage.ToString("0.00"));
					n++;
				}
			}
			allRows = RepairRowsTimes(allRows, rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration);
			return allRows;
		}

		/// <summary>
		/// The first row's start moves back by one interval duration in seconds. With 600 s,
		/// 00:10:00 becomes 00:00:00. Every later row starts at midnight of its date.
		/// </summary>
		List<VoltageRow> RepairRowsTimes(List<VoltageRow> allRows, double intervalDuration) {
			for (var i = 0; i < allRows.Count; i++) {
				if (i == 0) {
					allRows[i].StartTime = allRows[i].StartTime.AddSeconds(-intervalDuration);
				} else {
					allRows[i].StartTime = new DateTime(allRows[i].StartTime.Year, allRows[i].StartTime.Month, allRows[i].StartTime.Day);
				}
			}
			return allRows;
		}

		IEnumerable<UnbalanceRow> GetUnbalance(PQDataSingleRecord rec, IDictionary<QuantityDef, PQCriteriaResult> results, IDictionary<QuantityDef, PQCriteria> criteria) {
			int[] percentsToConsider = new int[] { 95, 100 };
			var phase = rec.GetPhaseType();
			if (phase != PhaseType.Line) {
				phase = PhaseType.Phase; // only phase or line is expected, so make sure it's not Both as that could result in a weird report with dual labels.
			}

			var family = rec.PQRecordProperties.ActualInstrumentUsed.Family;
			var umType = QuantityType.ConclusionU1;
			var udinType = QuantityType.ConclusionU2;
			if (family == Family.PowerQ4Plus) {
				umType = QuantityType.ConclusionPst;
				udinType = QuantityType.ConclusionPlt;
			}

			// Negative-sequence unbalance is always reported. Zero-sequence unbalance is added
			// only when the phase type is not Line.
			IEnumerable<Tuple<int, QuantityType>> seq = EnumerableHelper.FromSingleItem(Tuple.Create(2, umType));
			if (phase != PhaseType.Line) {
				seq = seq.Concat(EnumerableHelper.FromSingleItem(Tuple.Create(0, udinType)));
			}

			foreach (Tuple<int, QuantityType> p in seq) {
				var seqNo = p.Item1;
				var type = p.Item2;
				var quantity = seqNo == 2 ? QuantityType.VoltageUnsymmetryNegative : QuantityType.VoltageUnsymmetryZero;
				for (int pctIndex = 1; pctIndex <= 2; pctIndex++) {
					var pct = percentsToConsider[pctIndex-1];
					var criteriaDef = new QuantityDef { QuantityType = quantity, PercentIntervals = pct };
					var criteriaResult = criteria.GetOrDefault(criteriaDef);

					// Unbalance results are keyed with PhaseType Totals and no phase number.
					var resultDef = new QuantityDef { QuantityType = quantity, PhaseType = PhaseType.Totals, PercentIntervals = pct };
					var result = results.GetOrDefault(resultDef);

					var t = CalculateT(result);

					var row = new UnbalanceRow {
						Name = string.Format("K<sub>{0}U, ({1}%)</sub>, %", seqNo, pct),
						Result = CoalesceValue(result, r => r.MaxPositiveError),
						Limit = CoalesceValue(criteriaResult, r => r.MaxThreshold)
					};

					var tPerc = CoalesceValue(t, v => v.Value);
					// The 95 percent pass fills T1perc and the 100 percent pass fills T2perc, so
					// each row carries only one of the two.
					if (pctIndex == 1) {
						row.T1perc = tPerc;
					} else {
						row.T2perc = tPerc;
					}

					yield return row;

					// This runs only after the consumer asks for the next row. An enumeration that
					// stops right after the last row skips that row's conclusion update.
					UpdateConclusion(type, result);
				}
			}
		}

		/// <summary>
		/// A missing result leaves the conclusion unchanged, so that quantity can stay NotMeasured.
		/// </summary>
		void UpdateConclusion(QuantityType quantityType, PQCriteriaResult result) {
			if (result == null) {
				return;
			}
			UpdateConclusion(quantityType, result.Passed);
		}

		void UpdateConclusion(QuantityType quantityType, bool passed) {
			ResultType currentResult;
			// Quantity types that InitConclusion did not add are ignored.
			if (!_passed.TryGetValue(quantityType, out currentResult)) {
				return;
			}
			// Failed is sticky: Passed then Failed ends as Failed, and Failed then Passed stays
			// Failed.
			if (currentResult != ResultType.Failed) {
				_passed[quantityType] = passed ? ResultType.Passed : ResultType.Failed;
			}
		}

		IEnumerable<HarmonicRow> GetHarmonics(PQDataSingleRecord rec, IDictionary<QuantityDef, PQCriteriaResult> resultsDict, IDictionary<QuantityDef, PQCriteria> criteriaDict) {
			return GetHarmonicsOrInterharmonics(rec, resultsDict, criteriaDict, QuantityType.VoltageHarmonic, new int[] { 95, 100 });
		}

		IEnumerable<HarmonicRow> GetInterharmonics(PQDataSingleRecord rec, IDictionary<QuantityDef, PQCriteriaResult> resultsDict, IDictionary<QuantityDef, PQCriteria> criteriaDict) {
			return GetHarmonicsOrInterharmonics(rec, resultsDict, criteriaDict, QuantityType.VoltageInterHarmonic, new int[] { 100 });
		}

		/// <summary>
		/// Rows are built from the harmonic numbers found in results that have a nonzero phase,
		/// sorted ascending. Each row holds a limit per percent and a result and T value per phase
		/// and percent. The record's phase type is used as it is, without normalisation.
		/// </summary>
		IEnumerable<HarmonicRow> GetHarmonicsOrInterharmonics(PQDataSingleRecord rec, IDictionary<QuantityDef, PQCriteriaResult> resultsDict, IDictionary<QuantityDef, PQCriteria> criteriaDict, QuantityType harmType, int[] percentsToConsider) {
			var phase = rec.GetPhaseType();
			
			var harmNumbers = resultsDict.Values.Where(v => v.QuantityInfo.QuantityType == harmType && v.QuantityInfo.PhaseNumber != 0).Select(v => v.QuantityInfo.HarmonicNumber).Distinct().ToArray();
			Introsort.Sort(harmNumbers);

			foreach (var harmNo in harmNumbers) {
				var harmRow = new HarmonicRow(harmNo);

				foreach (var pct in percentsToConsider) {
					var criteriaDef = new QuantityDef { QuantityType = harmType, HarmNo = harmNo, PercentIntervals = pct };
					var criteria = criteriaDict.GetOrDefault(criteriaDef);
					harmRow.SetLimit(pct, CoalesceValue(criteria, v => v.MaxThreshold));

					for (int phaseIndex = 1; phaseIndex <= 3; phaseIndex++) {
						var resultDef = new QuantityDef { QuantityType = harmType, PhaseNo = phaseIndex, PhaseType = phase, HarmNo = harmNo, PercentIntervals = pct };

						var result = resultsDict.GetOrDefault(resultDef);
						var t = CalculateT(result);
						harmRow.SetResult(phaseIndex, pct, CoalesceValue(result, v => v.MaxPositiveError));
						harmRow.SetT(phaseIndex, pct, CoalesceValue(t, v => v.Value));
						
						UpdateConclusion(harmType, result);
					}
				}

				yield return harmRow;
			}
		}

		/// <summary>
		/// Returns the percentage of considered intervals that fell outside limits. Example: 7 of
		/// 1008 gives about 0.69. The 100.0 factor makes the division floating-point.
		/// </summary>
		static double? CalculateT(PQCriteriaResult result) {
			if (result == null) {
				return null;
			}
			var value = result.NumberOfIntervalsOutsideLimits;
			var allIntervals = result.NumberOfIntervalsConsidered;
			return 100.0 * value / allIntervals;
		}

		static double? GetVoltageTotalT2(PQCriteriaResult voltagePosResult, PQCriteriaResult voltageNegResult) {
			double? totalT2 = null;
			if (voltagePosResult != null && voltageNegResult != null) {
				// Both exceedance counts are divided by the positive result's count of considered
				// intervals. Example: (5 + 3) / 1008 × 100 ≈ 0.79.
				totalT2 = (voltagePosResult.NumberOfIntervalsOutsideLimits + (double)voltageNegResult.NumberOfIntervalsOutsideLimits) / voltagePosResult.NumberOfIntervalsConsidered * 100;
			}
			return totalT2;
		}

		private IPQAnalysisResults GetAnalysisResults(IIntervalsProvider gostIntervalsProvider, IPQCriteriaProvider criteriaProvider) {
			// Flagged intervals are kept by the intervals provider when the settings do not ask to
			// ignore them.
			return new VoltageQualityCalculator(gostIntervalsProvider, gostIntervalsProvider.CriteriaProvider, _ignorableCriteriaProvider.GetCriteria()).CalculateResults();
		}

		/// <summary>
		/// Default GOST criteria for the instrument family are used when the record stores no
		/// criteria or was analysed under another standard. Otherwise the record's stored criteria
		/// are wrapped with its analysis settings. In both branches the ignore-flagged setting
		/// comes from the report settings.
		/// </summary>
		private static IPQCriteriaProvider GetCriteriaProvider(PQDataSingleRecord rec, ReportCriteria reportSettings) {
			var analysisSettings = CriteriaProviderFactory.GetAnalysisSettingsForRecord(rec);
			analysisSettings.ShouldIgnoreFlaggedIntervals = reportSettings.ReportSettingsIgnoreFlaggedEvents;

            var qualityData = rec.PQRecord.PQVoltageQualityData;
            var customCriteria = qualityData.CriteriaList;

			var settings = new AnalysisSettings {
				NominalVoltage = rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage,
				NominalFrequency = rec.PQRecordProperties.ActualSettingsUsed.NominalFrequency,
				ShouldIgnoreFlaggedIntervals = reportSettings.ReportSettingsIgnoreFlaggedEvents,
                IsFrequencyIsolated = false
			};

			if (customCriteria.Count == 0 || qualityData.PQStandard != PQStandard.GOST_P_54149_2010) {
				return new GOSTP54149DefaultCriteriaProvider(rec.PQRecordProperties.ActualInstrumentUsed.Family).GetDefault(settings, rec);
			}

			return new ListCriteriaProvider(PQStandard.GOST_P_54149_2010, analysisSettings, customCriteria);
		}
	}
}
