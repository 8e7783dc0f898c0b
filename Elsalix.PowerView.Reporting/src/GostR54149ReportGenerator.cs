/*
 * Builds a filled Stimulsoft report for one power-quality record, checked against GOST-style
 * criteria. CreateReportFor picks a criteria provider and wraps it in a GOST-specific intervals
 * provider. It runs VoltageQualityCalculator over that provider, loads the GOST.mrt template with
 * a localized globalization manager, and passes everything to FillReport. FillReport keys both
 * criteria and results by QuantityDef, so each placeholder builder can look values up with
 * QuantityDef values it builds itself; it then registers scalar variables and four row data
 * sources on the report. As the builders run, they pass each looked-up result to UpdateConclusion,
 * which folds pass/fail into the shared _passed map; GetConclusions reads that map last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Stimulsoft;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Dictionary;

using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;
using System.Linq;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.GOST;
using System.Resources;
using System.IO;

namespace Elsalix.PowerView.Reporting
{
    /// <summary>
    /// An instance keeps _passed between the helper calls of one FillReport run, and each run
    /// replaces it with a fresh map.
    /// </summary>
    class GostR54149ReportGenerator : IReportGenerator
    {
        /// <summary>
        /// Verdict per quantity, kept in insertion order so the conclusion text follows the order
        /// of the initializer in FillReport. UpdateConclusion only changes keys that already exist
        /// here, so quantity types left out of the initializer never reach the conclusion.
        /// </summary>
        IOrderedDictionary<QuantityType, ResultType> _passed;

        /// <summary>
        /// NotMeasured is the zero value. Entries still at NotMeasured when GetConclusions runs are
        /// left out of the conclusion text.
        /// </summary>
        enum ResultType
        {
            NotMeasured = 0,
            Passed,
            Failed
        }

        /// <summary>
        /// Returns the template with its variables and data sources registered; this method does
        /// not render it.
        /// </summary>
        public StiReport CreateReportFor(
            PQDataSingleRecord rec,
            object settings)
        {
            
            Log.WriteLine(this, "Loading criteria list");
            // Uses the record's own criteria list or GOST defaults, as decided in
            // GetCriteriaProvider.
            var criteria = GetCriteriaProvider(rec);

            // use the interval provider for GOST.
            var gostIntervalsProvider = new GostSpecificIntervalsProvider(
                rec,
                new FullIntervalsProvider(
                    rec,
                    criteria), 
                criteria);

            Log.WriteLine(this, "Calculating quality results");
            // Through the ref parameter, criteria is swapped for a list provider built from the
            // intervals provider's criteria. As a result, criteria.List passed to FillReport
            // describes the criteria the calculation actually used, not the ones loaded above.
            var csv = GetAnalysisResults(
                rec,
                gostIntervalsProvider,
                ref criteria);


            Log.WriteLine(this, "Loading template");


            EmbeddedHelper.GlobalMakeReportEditable(true);
            
            string template = "GOST.mrt";
            // The globalization manager is built from the GOSTResources base name and the current
            // culture, so the template's texts follow the UI language.
            GOST.GOSTGlobalizationManager g = new GOST.GOSTGlobalizationManager(GOSTResources.ResourceManager.BaseName, Localization.CurrentCulture);

            StiReport report = EmbeddedHelper.LoadReportFrom(template, g);

            
            Log.WriteLine(this, "Inserting values into placeholders");
            // FillReport mutates and returns the same report instance, so its return value is not
            // needed here.
            FillReport(
                report,
                rec,
                gostIntervalsProvider,
                criteria.List,
                csv);

            return report;
        }

        /// <summary>
        /// Order matters here. _passed must be rebuilt before any builder runs, because the
        /// builders call UpdateConclusion while they are enumerated. The Conclusion variable is
        /// built after them so it sees their updates. Criteria and results dictionaries are built
        /// once and shared by every builder.
        /// </summary>
        private StiReport FillReport(
            StiReport report,
            PQDataSingleRecord rec,
            IIntervalsProvider intervalsProvider,
            IList<PQCriteria> criteria,
            IPQAnalysisResults results)
        {
            
            // Each criterion and each result is keyed by its QuantityType, phase, harmonic and
            // percent of intervals. If two items map to the same key, the later one replaces the
            // earlier.
            var criteriaDict = GetQDefDictionary(criteria, c => GetCriteriaQuantityDef(c));
            var resultsDict = GetQDefDictionary(results.Results, r => GetResultsQuantityDef(r));

            var family = rec.PQRecordProperties.ActualInstrumentUsed.Family;
            var negativeUnbalance = QuantityType.K2U;
            var zeroUnbalance = QuantityType.K0U;


            // Eurotest30 records report unbalance as PUG/NUG instead of K2U/K0U. The _passed keys
            // are switched so that GetUnbalance's UpdateConclusion calls for those types land on
            // existing entries.
            if (family == Family.Eurotest30)
            {
                negativeUnbalance = QuantityType.PUG;
                zeroUnbalance = QuantityType.NUG;
            }

            // Starts every tracked quantity at NotMeasured. Harmonics are tracked under
            // QuantityType.U, but Uih is absent, so interharmonic results never affect the
            // conclusion.
            _passed = new OrderedDictionary<QuantityType, ResultType>()
            {
                { QuantityType.Urms, ResultType.NotMeasured },
                { QuantityType.Frq, ResultType.NotMeasured },
                { negativeUnbalance, ResultType.NotMeasured },
                { zeroUnbalance, ResultType.NotMeasured },
                { QuantityType.Uthd, ResultType.NotMeasured },
                { QuantityType.U, ResultType.NotMeasured },
                { QuantityType.Pst95ForGost, ResultType.NotMeasured },
                { QuantityType.Plt99ForGost, ResultType.NotMeasured}
            };

            // Enumerating this sequence fills voltage, flicker, frequency and THD placeholders,
            // and records Urms, Pst, Plt, Frq and Uthd verdicts as it goes.
            AddReportVariables(report,
                GetPlaceholderValues(rec, resultsDict, criteriaDict));

            // Swell, dip and interruption count tables plus the longest interruption, all counted
            // from the GOST intervals provider's events.
            AddReportVariables(report,
                GetEventPlaceholderValues(rec, intervalsProvider, resultsDict, criteriaDict));

          
            AddReportVariables(report, 
                GetAccuracies(rec));

            AddReportVariables(report,
                GetTableNames(rec));
            
            // harmonics
            var harmRows = GetHarmonics(rec, resultsDict, criteriaDict);
            // One row per harmonic number present in the results, with limits and values at 95%
            // and 100% of intervals.
            var harmCol = new ReportRowCollection<HarmonicRow>(
                harmRows);
            report.RegData("HarmonicRow", harmCol);


            // inter-harmonics
            var interHarmRows = GetInterharmonics(rec, resultsDict, criteriaDict);
            // Interharmonic rows only carry 100% values and limits.
            var interHarmCol = new ReportRowCollection<HarmonicRow>(
                interHarmRows);
            report.RegData("InterHarmonicRow", interHarmCol);


            // unbalance
            var unbalanceRows = GetUnbalance(rec, resultsDict, criteriaDict);
            // Negative-sequence rows always, and zero-sequence rows only when the wiring is not
            // DELTA.
            var unbalanceCol = new ReportRowCollection<UnbalanceRow>(
                unbalanceRows);
            report.RegData("UnbalanceRow", unbalanceCol);


            // voltages
            var voltageRows = GetVoltages(rec, resultsDict, criteriaDict);
            // Daily rows with the share of out-of-limit voltage intervals per phase.
            var voltageCol = new ReportRowCollection<VoltageRow>(
                voltageRows);
            report.RegData("VoltageRow", voltageCol);

            AddReportVariables(report,
                GetConclusions().Yield());

            // Sets the value of the NotesVisible variable already present in the template's
            // dictionary instead of adding a new one.
            report.Dictionary.Variables["NotesVisible"].ValueObject = IntervalsShouldBeFlagged(rec);

            return report;
        }

        /// <summary>
        /// Yields eleven table titles, T1Title to T11Title. Each title is read from
        /// GOSTResourcesByPhaseType with a key made of the table index and "Phase" for WYE or
        /// "Line" for any other phase type. For example, table 3 of a WYE record reads key
        /// "T3Phase".
        /// </summary>
        private IEnumerable<StiVariable> GetTableNames(PQDataSingleRecord rec)
        {
            var phasetype = PhaseTypeProvider.Get(rec) == PhaseType.WYE ? "Phase" : "Line";

            for (int i = 1; i <= 11; ++i)
            {
                string placeholder = "T{0}Title".FormatWith(i);
                // ResourceManager.GetString returns null for a key that is not in the resources,
                // and that null becomes the variable's value.
                string value = GOSTResourcesByPhaseType.ResourceManager.GetString(
                    "T{0}{1}".FormatWith(i, phasetype));

                yield return new StiVariable("", placeholder, value);
            }
        }

        /// <summary>
        /// Returns true when at least one non-system event starts or ends inside a continuous
        /// stretch of recorded intervals. Timestamps are sorted and grouped whenever the gap to the
        /// next one is under 1.5 interval durations. For example, with 600 s intervals the limit is
        /// 900 s. Timestamps 10:00, 10:10, 10:20 and 11:00 have gaps of 600, 600 and 2400 s, giving
        /// two groups: 10:00–10:20 and 11:00–11:00.
        /// </summary>
        private bool IntervalsShouldBeFlagged(PQDataSingleRecord rec)
        {
            var events = rec.PQRecord.GetAllSubEvents()
                .Where(e => !e.IsEventTypeSystem).ToList();

            // Without events there is nothing to flag, so the grouping is skipped.
            if (events.Count == 0)
                return false;

            // IntervalDuration is compared against TotalSeconds below, so it is taken as seconds.
            // The factor 1.5 tolerates some jitter without joining stretches separated by a
            // missing interval.
            double interval = rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration * 1.5;
            
            var intervals = rec.PQTimeAxis.ActualDateTime;
            var groups = EnumerableHelper.GroupAdjacentValues(
                intervals.OrderBy(i => i),
                (a, b) => (b - a).TotalSeconds < interval);

            foreach (var g in groups)
            {
                foreach (var e in events)
                {
                    // Both group bounds are inclusive. An event counts when either its start or
                    // its end lies in the group.
                    if ((e.StartTime >= g.From && e.StartTime <= g.To) ||
                        (e.EndTime >= g.From && e.EndTime <= g.To))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The builder sequences are lazy iterators, so this foreach is what actually runs them,
        /// including their UpdateConclusion calls. Each variable is logged before it is added to
        /// the report dictionary.
        /// </summary>
        private void AddReportVariables(
            StiReport report,
            IEnumerable<StiVariable> variables)
        {
            foreach (var item in variables)
            {
                Log.WriteLine(
                    this,
                    "- placeholder [",
                     item.Name,
                     "], value: [",
                     item.Value,
                     "]");

                report.Dictionary.Variables.Add(item);
            }
        }

        /// <summary>
        /// Joins one line per measured quantity with HTML breaks, in _passed order. For example,
        /// Urms Passed, Frq Failed and the rest NotMeasured give "- &lt;Urms passed
        /// text&gt;;&lt;br&gt;&lt;br&gt;- &lt;Frq failed text&gt;;". With nothing measured, the
        /// conclusion is an empty string.
        /// </summary>
        private StiVariable GetConclusions()
        {
            var conclusions = string.Join("<br><br>", _passed
                .Where(kvp => kvp.Value != ResultType.NotMeasured)
                .Select(kvp => FormatConclusion(kvp)));

            return new StiVariable("", "Conclusion", conclusions);
        }

        /// <summary>
        /// Builds the localization key from the enum name and the verdict, for example
        /// "GostConclusionUthdFailed". PUG and NUG are mapped back to K2U and K0U so Eurotest30
        /// records reuse the same texts. Localization.NotAvailable is used when the lookup yields
        /// null.
        /// </summary>
        private string FormatConclusion(KeyValuePair<QuantityType, ResultType> kvp)
        {
            string pf = kvp.Value == ResultType.Passed ? "Passed" : "Failed";
            var type = kvp.Key;

            if (kvp.Key == QuantityType.PUG)
                type = QuantityType.K2U;

            if (kvp.Key == QuantityType.NUG)
                type = QuantityType.K0U;

            string conc = Localization.GetString("GostConclusion" + type + pf) ??
                     Localization.NotAvailable;

            return "- " + conc + ";";
        }

        /// <summary>
        /// Keys every item by a QuantityDef derived through projection. Later lookups build fresh
        /// QuantityDef values, so they depend on how QuantityDef compares keys.
        /// </summary>
        static IDictionary<QuantityDef, T> GetQDefDictionary<T>(
            IEnumerable<T> items,
            Func<T, QuantityDef> projection)
        {
            var dict = new Dictionary<QuantityDef, T>();

            foreach (var item in items)
                dict[projection(item)] = item;

            return dict;
        }

        /// <summary>
        /// The key uses the percent of intervals from the result's own criterion, so a result lines
        /// up with the criterion that has the same quantity and percent.
        /// </summary>
        static QuantityDef GetResultsQuantityDef(PQCriteriaResult r)
        {
            var qDef = QuantityDef.FromQuantityInfo(r.QuantityInfo, r.PQCriteria.PercentOfIntervalsToConsider);
            Log.WriteLine("Result: ", r.ToString(), ", QuantityDef: ", qDef.ToString());
            
            return qDef;
        }


        /// <summary>
        /// Same key shape as GetResultsQuantityDef, built from the criterion itself.
        /// </summary>
        static QuantityDef GetCriteriaQuantityDef(PQCriteria c)
        {
            var qDef = QuantityDef.FromQuantityInfo(c.QuantityInfo, c.PercentOfIntervalsToConsider);
            Log.WriteLine("Criteria: ", c.ToString(), ", QuantityDef: ", qDef.ToString());

            return qDef;
        }


        /// <summary>
        /// Every value is a fixed tolerance string with a ± sign. For example, "±{0:0.00}" with
        /// 0.15 gives "±0.15", and "±{0:0}" with 5 gives "±5". Tables 4 to 6 each get the same four
        /// KU and Udin pairs.
        /// </summary>
        IEnumerable<StiVariable> GetAccuracies(PQDataSingleRecord rec)
        {
            var instrument = rec.PQRecordProperties.ActualInstrumentUsed;
            var family = instrument.Family;

            yield return new StiVariable("",
                "T1AccuracyActual",
                ("±{0:0.0}".FormatWith(0.1)));
            
            yield return new StiVariable("",
                "T2AccuracyActual",
                ("±{0:0.00}".FormatWith(0.01)));

            yield return new StiVariable("",
                "T3AccuracyActual",
                "±{0:0.00}".FormatWith(0.15));

            //KuLT
            yield return new StiVariable("",
                "T4KuLT",
                ("±{0:0}".FormatWith(1)));

            //KuGT
            yield return new StiVariable("",
                "T4KuGT",
                ("±{0:0}".FormatWith(1)));

            //UdinLT
            yield return new StiVariable("",
                "T4UdinLT",
                ("±{0:0.00}".FormatWith(0.05)));

            //UdinGT
            yield return new StiVariable("",
                "T4UdinGT",
                ("±{0:0}".FormatWith(5)));

            //KuLT
            yield return new StiVariable("",
                "T5KuLT",
                ("±{0:0}".FormatWith(1)));

            //KuGT
            yield return new StiVariable("",
                "T5KuGT",
                ("±{0:0}".FormatWith(1)));

            //UdinLT
            yield return new StiVariable("",
                "T5UdinLT",
                ("±{0:0.00}".FormatWith(0.05)));

            //UdinGT
            yield return new StiVariable("",
                "T5UdinGT",
                ("±{0:0}".FormatWith(5)));

            //KuLT
            yield return new StiVariable("",
                "T6KuLT",
                ("±{0:0}".FormatWith(1)));

            //KuGT
            yield return new StiVariable("",
                "T6KuGT",
                ("±{0:0}".FormatWith(1)));

            //UdinLT
            yield return new StiVariable("",
                "T6UdinLT",
                ("±{0:0.00}".FormatWith(0.05)));

            //UdinGT
            yield return new StiVariable("",
                "T6UdinGT",
                ("±{0:0}".FormatWith(5)));

            //Pst
            yield return new StiVariable("",
                "T7AccuracyActual",
                ("±{0:0}".FormatWith(5)));

            //Plt
            yield return new StiVariable("",
                "T8AccuracyActual",
                ("±{0:0}".FormatWith(5)));

            // T9, T10 and T11 pair with the swell, dip and interruption tables built in
            // GetEventPlaceholderValues, each with a voltage and a period tolerance.
            yield return new StiVariable("",
                "T9UAccuracyActual",
                "±{0:0.0}".FormatWith(0.2));
            
            
            yield return new StiVariable("",
                "T9PeriodAccuracyActual",
                "±{0:0}".FormatWith(1));

            yield return new StiVariable("",
                "T10UAccuracyActual",
                "±{0:0.0}".FormatWith(0.2));


            yield return new StiVariable("",
                "T10PeriodAccuracyActual",
                "±{0:0}".FormatWith(1));

            yield return new StiVariable("",
                "T11UAccuracyActual",
                "±{0:0.0}".FormatWith(0.2));


            yield return new StiVariable("",
                "T11PeriodAccuracyActual",
                "±{0:0}".FormatWith(1));
        }

        /// <summary>
        /// Emits the three event count tables, then the longest interruption in seconds.
        /// </summary>
        IEnumerable<StiVariable> GetEventPlaceholderValues(
            PQDataSingleRecord rec,
            IIntervalsProvider intervalsProvider,
            IDictionary<QuantityDef, PQCriteriaResult> resultsDict,
            IDictionary<QuantityDef, PQCriteria> criteriaDict)
        {
            // Each entry pairs an event type with a name pattern that receives the 1-based row and
            // column of a table cell.
            var eventCriteria = new[]
            {
                Tuple.Create(EventType.Swell, "T9SwellDur{0}{1}"),
                Tuple.Create(EventType.Dip, "T10DipDur{0}{1}"),
                Tuple.Create(EventType.Interruption, "T11IntDur{0}{1}")
            };

            foreach (var crit in eventCriteria)
            {
                var countsTable = GetSingleEventTypeTableValues(rec, crit.Item1, crit.Item2, intervalsProvider, resultsDict, criteriaDict);

                foreach (var val in countsTable)
                    yield return val;
            }


            var intDurationMax = rec.PQRecord
                .GetAllSubEvents()
                .Where(e => e.Type == EventType.Interruption);

            // Converts the longest interruption duration from milliseconds to seconds. With no
            // interruptions, DefaultIfEmpty supplies zero, so the placeholder reads "0.0".
            double maxIntD = intDurationMax.Select(e => e.DurationMs).DefaultIfEmpty().Max() / 1000;
            yield return new StiVariable("", "T11IntDurMax", maxIntD.ToString("0.0"));
        }

        /// <summary>
        /// Counts the events of one type into a table of duration classes by residual-voltage
        /// classes, using the default GOST class bounds and the nominal voltage. Each cell becomes
        /// one variable. For example, cell [0,2] of the dip table becomes "T10DipDur13".
        /// </summary>
        IEnumerable<StiVariable> GetSingleEventTypeTableValues(
            PQDataSingleRecord rec,
            EventType type,
            string tableName,
            IIntervalsProvider intervalsProvider,
            IDictionary<QuantityDef, PQCriteriaResult> resultsDict,
            IDictionary<QuantityDef, PQCriteria> criteriaDict)
        {
            var durations = GOSTP54149DefaultCriteriaProvider
                .GetEventDurationClassesInMs(type);

            var voltages = GOSTP54149DefaultCriteriaProvider
                .GetEventResidualVoltageClassesInPercent(type);

            var eventCounter = new VoltageQualityEventCounter(
                rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage,
                durations,
                voltages);

            // Counts are taken from the events the GOST intervals provider returns, not from the
            // record's raw event list.
            var table = eventCounter.GetEventCountsForType(intervalsProvider.GetEvents(), type);

            for (int row = 0; row <= table.GetUpperBound(0); ++row)
            {
                for (int col = 0; col <= table.GetUpperBound(1); ++col)
                {
                    yield return new StiVariable(
                        "",
                        tableName.FormatWith(row + 1, col + 1),
                        table[row, col]);
                }
            }
        }

        /// <summary>
        /// Yields the scalar placeholders for tables 1, 2, 4, 7 and 8, and records verdicts for
        /// Urms, Pst, Plt, Frq and Uthd on the way. Result keys are built with phase numbers 1 to 3
        /// and the normalized phase type. Criteria keys carry no phase, because limits are shared
        /// by all phases.
        /// </summary>
        IEnumerable<StiVariable> GetPlaceholderValues(
            PQDataSingleRecord rec,
            IDictionary<QuantityDef, PQCriteriaResult> results,
            IDictionary<QuantityDef, PQCriteria> criteria)
        {
            // percents[i - 1] maps loop index 1 to 95% and 2 to 100% in the frequency and
            // distortion section.
            var percents = new[] { 95, 100 };
            // The loops start at 1, so phase 1 maps to 'A', 2 to 'B' and 3 to 'C'.
            var phaseNames = new[] { 'N', 'A', 'B', 'C' };

            var phaseType = PhaseTypeProvider.Get(rec);

            // Every phase type other than DELTA is looked up as WYE, so result keys only ever use
            // these two.
            if (phaseType != PhaseType.DELTA)
            {
                phaseType = PhaseType.WYE;
            }

            /* 
             * 
             * START UVOLTAGE
             * 
             * */

            for (int i = 1; i <= 3; ++i)
            {
                // Labels come from localization keys made of the phase type name and the phase
                // number, for example "DELTAVoltage2" and "DELTA2".
                var phaseValueKey = "{0}Voltage{1}".FormatWith(phaseType, i);
                string phaseValue = Localization.GetString(phaseValueKey);
                yield return new StiVariable("", "PhaseVoltage{0}".FormatWith(phaseNames[i]), phaseValue);

                var phaseNameKey = "{0}{1}".FormatWith(phaseType, i);
                string phaseName = Localization.GetString(phaseNameKey);
                yield return new StiVariable("", "Phase{0}".FormatWith(phaseNames[i]), phaseName);

                // Uhh holds the upward deviation and Uh the downward one, both per phase at 100%
                // of intervals. A missing result stays null and shows as not available.
                var voltagePos = results.GetOrDefault(new QuantityDef()
                {
                    QuantityType = QuantityType.Uhh,
                    PhaseType = phaseType,
                    PhaseNo = i,
                    PercentIntervals = 100
                });

                var voltageNeg = results.GetOrDefault(new QuantityDef()
                {
                    QuantityType = QuantityType.Uh,
                    PhaseType = phaseType,
                    PhaseNo = i,
                    PercentIntervals = 100
                });

                var voltagePosLimit = criteria.GetOrDefault(new QuantityDef()
                {
                    QuantityType = QuantityType.Uhh,
                    PercentIntervals = 100
                });

                var voltageNegLimit = criteria.GetOrDefault(new QuantityDef()
                {
                    QuantityType = QuantityType.Uh,
                    PercentIntervals = 100
                });

                // Null unless both directions were measured.
                var voltageT2 = GetVoltageTotalT2(voltagePos, voltageNeg);

                yield return new StiVariable("",
                    "T1U{0}DeltaPosPerc".FormatWith(i),
                    CoalesceValue(voltagePos, r => r.MaxPositiveError));

                // The downward deviation is stored as a positive magnitude in MaxPositiveError and
                // negated here for display.
                yield return new StiVariable("",
                    "T1U{0}DeltaNegPerc".FormatWith(i),
                    CoalesceValue(voltageNeg, r => -r.MaxPositiveError));

                yield return new StiVariable("",
                    "T1U{0}DeltaPosLimit".FormatWith(i),
                    CoalesceValue(voltagePosLimit, r => r.MaxThreshold));

                yield return new StiVariable("",
                    "T1U{0}DeltaNegLimit".FormatWith(i),
                    CoalesceValue(voltageNegLimit, r => -r.MaxThreshold));

                yield return new StiVariable("",
                    "T1U{0}T2Perc".FormatWith(i),
                    CoalesceValue(voltageT2, v => v.Value));

                // Both directions feed the same Urms verdict, so a failure in either direction or
                // any phase fails Urms.
                UpdateConclusion(QuantityType.Urms, voltagePos);
                UpdateConclusion(QuantityType.Urms, voltageNeg);

                // Flicker results are looked up per phase at 100% without a phase type; names such
                // as "T7Pst2" take the phase number.
                var u = new[]
                {
                    Tuple.Create("T7Pst{0}", QuantityType.Pst95ForGost),
                    Tuple.Create("T8Plt{0}", QuantityType.Plt99ForGost)
                };


                foreach (var q in u)
                {
                    var name = q.Item1;
                    var type = q.Item2;
                    var result = results.GetOrDefault(new QuantityDef()
                    {
                        QuantityType = type,
                        PhaseNo = i,
                        PercentIntervals = 100
                    });

                    yield return new StiVariable("",
                        name.FormatWith(i),
                        CoalesceValue(result, r => r.MaxPositiveError));

                    UpdateConclusion(type, result);
                }
            }

            // Flicker limits do not depend on the phase, so they are emitted once after the phase
            // loop.
            var uLimits = new[]
            {
                Tuple.Create("T7PstLimit", QuantityType.Pst95ForGost),
                Tuple.Create("T8PltLimit", QuantityType.Plt99ForGost)
            };


            foreach (var q in uLimits)
            {
                var name = q.Item1;
                var type = q.Item2;

                var criteriaU = criteria.GetOrDefault(new QuantityDef(){ QuantityType = type,
                PercentIntervals = 100});

                yield return new StiVariable(
                    "",
                    name,
                    CoalesceValue(criteriaU, c => c.MaxThreshold));
            }

            /* 
             * 
             * START FREQUENCY AND DISTORTION
             * 
             * */

            for (int i = 1; i <= 2; ++i)
            {
                // T2FT1 and T2FT2 are named by the loop index, while the deviation names use the
                // percent, for example "T2FPos95".
                int currentPercent = percents[i - 1];

                var fCriteria = criteria.GetOrDefault(new QuantityDef()
                {
                    QuantityType = QuantityType.Frq,
                    PercentIntervals = currentPercent
                });

                // Tries 10 s, then 1 s, then plain frequency results and keeps the first one
                // found. If none exists, every frequency value in this pass shows as not
                // available.
                PQCriteriaResult fResult = null;

                var qTypes = new[] { QuantityType.Frq10s, QuantityType.Frq1s, QuantityType.Frq };
                foreach (var type in qTypes)
                {
                    fResult = results.GetOrDefault(new QuantityDef()
                    {
                        QuantityType = type,
                        PercentIntervals = currentPercent
                    });

                    if (fResult != null)
                        break;
                }

               
                var val = CalculateT(fResult);

                yield return new StiVariable(
                    "",
                    "T2FT{0}".FormatWith(i),
                    CoalesceValue(val, v => v.Value));

                yield return new StiVariable("",
                    "T2FPos{0}".FormatWith(currentPercent),
                    CoalesceValue(fResult, r => r.MaxPositiveError));

                yield return new StiVariable("",
                    "T2FNeg{0}".FormatWith(currentPercent),
                    CoalesceValue(fResult, r => r.MaxNegativeError));

                //min and max can be from positive and negtive value
                yield return new StiVariable("",
                    "T2FPos{0}Limit".FormatWith(currentPercent),
                    CoalesceValue(fCriteria, r => r.MaxThreshold));

                // The negative limit comes from MinThreshold, while the positive limit comes from
                // MaxThreshold.
                yield return new StiVariable("",
                    "T2FNeg{0}Limit".FormatWith(currentPercent),
                    CoalesceValue(fCriteria, r => r.MinThreshold));

                UpdateConclusion(QuantityType.Frq, fResult);

                var thdCriteria = criteria.GetOrDefault(new QuantityDef()
                {
                    QuantityType = QuantityType.Uthd,
                    PercentIntervals = currentPercent
                });

                yield return new StiVariable("",
                    "T4K{0}Limit".FormatWith(currentPercent),
                    CoalesceValue(thdCriteria, r => r.MaxThreshold));

                // Per-phase THD, named by percent, phase letter and loop index. For example,
                // percent 95, phase A and i = 1 give "T4KU95AT1" for the time share and "T4KU95A"
                // for the value.
                for (int phase = 1; phase <= 3; ++phase)
                {
                    var h = phaseNames[phase];

                    var k = results.GetOrDefault(new QuantityDef()
                    {
                        QuantityType = QuantityType.Uthd,
                        PhaseType = phaseType,
                        PhaseNo = phase,
                        PercentIntervals = currentPercent
                    });

                    var t = CalculateT(k);

                    yield return new StiVariable(
                        "",
                        "T4KU{0}{1}T{2}".FormatWith(currentPercent, h, i),
                        CoalesceValue(t, v => v.Value));

                    yield return new StiVariable(
                        "",
                        "T4KU{0}{1}".FormatWith(currentPercent, h),
                        CoalesceValue(k, r => r.MaxPositiveError));

                    UpdateConclusion(QuantityType.Uthd, k);
                }

                yield return new StiVariable(
                    "",
                    "Permissable_Value", // White|Grey
                    string.Format("{0:N2}", 5.00, System.Globalization.CultureInfo.CurrentCulture));
            }
        }

        /// <summary>
        /// Builds one row per day. Each row holds, per phase, the percentage of intervals that were
        /// out of limits. Timestamps are paired by position with the Uhh deltas ordered by
        /// OriginalIndex, and grouped by day of month. The rows are shared across phases: phase 2
        /// and 3 find phase 1's row by its StartTime text. For example, a day with 144 intervals, 6
        /// Uhh and 3 Uh entries above MaxThreshold gives 9 / 144 * 100 = 6.25, shown as "6.25".
        /// </summary>
        List<VoltageRow> GetVoltages(
            PQDataSingleRecord rec,
            IDictionary<QuantityDef, PQCriteriaResult> results,
            IDictionary<QuantityDef, PQCriteria> criteria)
        {
            var intervals = rec.PQTimeAxis.ActualDateTime;
            var phaseCount = PQRecord.GetPhaseCount(rec.GetPhaseWiring());

            var rows = new List<VoltageRow>();

            for (int phaseNo = 1; phaseNo <= phaseCount; ++phaseNo)
            {
                // Needs Uhh and Uh results for each phase up to the phase count; First throws
                // InvalidOperationException when one is missing.
                var values = results.Where(x => x.Key.QuantityType == QuantityType.Uhh && x.Key.PhaseNo == phaseNo).First();
                var orderedDeltas = values.Value.AllDeltas.OrderBy(x => x.OriginalIndex);

                var values2 = results.Where(x => x.Key.QuantityType == QuantityType.Uhh && x.Key.PhaseNo == phaseNo).First();
                var orderedDeltasLimits = values2.Value.AllOutOfLimitDeltas
                    .Where(x => x.Value > x.MaxThreshold)
                    .OrderBy(x => x.OriginalIndex);

                var values3 = results.Where(x => x.Key.QuantityType == QuantityType.Uh && x.Key.PhaseNo == phaseNo).First();
                var orderedSwellsDipsLimits = values3.Value.AllOutOfLimitDeltas
                    .Where(x => x.Value > x.MaxThreshold)
                    .OrderBy(x => x.OriginalIndex);

                // Zip stops at the shorter of the timestamp list and the delta list.
                var groups = intervals.Zip(orderedDeltas, (date, value) => new { date, value })
                    .GroupBy(x => x.date.Day);

                int i = 0;
                foreach (var v in groups)
                {
                    var voltageRow = rows
                        .Where(x => x.StartTime.Equals(v.First().date.ToString()) )
                        .FirstOrDefault();

                    if (voltageRow == null)
                    {
                        voltageRow = new VoltageRow();
                        rows.Add(voltageRow);
                        voltageRow.StartTime = v.First().date.ToString();

                        // i tracks the group position. Days before the last end at 23:59:59, and
                        // the last day ends at the record's actual stop time.
                        if (i != groups.Count() - 1)
                        {
                            voltageRow.EndTime = 
                                v.First().date.Date.AddHours(23).AddMinutes(59).AddSeconds(59).ToString();
                        }
                        else
                        {
                            voltageRow.EndTime = rec.PQRecordProperties.ActualStopTime.ToString();
                        }
                    }

                    // Joins on OriginalIndex, so only out-of-limit entries that belong to this
                    // day's intervals are counted.
                    var counterSwellsDipsLimits = orderedSwellsDipsLimits.Join(v, a => a.OriginalIndex, b => b.value.OriginalIndex, (a,b) => new
                    {
                        Hum = a.OriginalIndex,
                    }).Count();

                    var counterLimits = orderedDeltasLimits.Join(v, a => a.OriginalIndex, b => b.value.OriginalIndex, (a, b) => new
                    {
                        Hum = a.OriginalIndex,
                    }).Count();

                    var result = (double)(counterSwellsDipsLimits+ counterLimits) / (double)(v.Count()) * 100;

                    voltageRow.SetValue(phaseNo, result.ToString("0.00"));
                    i++;
                }
            }

            return rows;
        }

        /// <summary>
        /// Yields a negative-sequence row at 95% and 100% of intervals, then, unless the wiring is
        /// DELTA, a zero-sequence row at both percents. Values come from the Total phase result.
        /// The time share goes to T1perc for 95% and to T2perc for 100%; the other field is left
        /// unset.
        /// </summary>
        IEnumerable<UnbalanceRow> GetUnbalance(
            PQDataSingleRecord rec,
            IDictionary<QuantityDef, PQCriteriaResult> results,
            IDictionary<QuantityDef, PQCriteria> criteria)
        {
            var percents = new[] { 95, 100 };
            var phaseType = PhaseTypeProvider.Get(rec);
            
            if (phaseType != PhaseType.DELTA)
                phaseType = PhaseType.WYE;

            var family = rec.PQRecordProperties.ActualInstrumentUsed.Family;

            QuantityType unbalance1 = QuantityType.K0U;
            QuantityType unbalance2 = QuantityType.K2U;

            // Eurotest30 uses NUG for zero-sequence and PUG for negative-sequence unbalance,
            // matching the keys FillReport puts in _passed.
            if (family == Family.Eurotest30)
            {
                unbalance1 = QuantityType.NUG;
                unbalance2 = QuantityType.PUG;
            }

            IEnumerable<Tuple<int, QuantityType>> stuff = (
                EnumerableHelper.Yield(Tuple.Create(2, unbalance2)));

            if (phaseType != PhaseType.DELTA)
            {
                // there's no zero-sequence unbalance criteria
                // for DELTA phase type
                stuff = stuff.Concat(
                    EnumerableHelper.Yield(Tuple.Create(0, unbalance1)));
            }

            foreach (var unbalance in stuff)
            {
                foreach (var percentToConsider in percents)
                {
                    var criteriaTuple = unbalance;
                    var percent = percentToConsider;
                    int perPhase = criteriaTuple.Item1;
                    QuantityType qType = criteriaTuple.Item2;

                    var uCriteria = criteria.GetOrDefault(new QuantityDef()
                    {
                        QuantityType = qType,
                        PercentIntervals = percent
                    });

                    var totalResult = results.GetOrDefault(new QuantityDef()
                    {
                        QuantityType = qType,
                        PhaseType = PhaseType.Total,
                        PercentIntervals = percent
                    });

                    var t = CalculateT(totalResult);

                    // The label holds the sequence index and percent, for example "K<sub>2U,
                    // (95%)</sub>, %".
                    var unbalanceRow = new UnbalanceRow()
                    {
                        Name = "K<sub>{0}U, ({1}%)</sub>, %".FormatWith(perPhase, percent),
                        Result = CoalesceValue(totalResult, r => r.MaxPositiveError),
                        Limit = CoalesceValue(uCriteria, r => r.MaxThreshold)
                    };

                    var val = CoalesceValue(t, v => v.Value);
                    if (percentToConsider == 95)
                        unbalanceRow.T1perc = val;
                    else
                        unbalanceRow.T2perc = val;

                    yield return unbalanceRow;
                    // This runs after the yield, so it happens only when the consumer asks for the
                    // next row or ends the enumeration normally.
                    UpdateConclusion(qType, totalResult);
                }
            }
        }

        /// <summary>
        /// A null result means "not measured" and leaves the verdict unchanged.
        /// </summary>
        private void UpdateConclusion(QuantityType quantityType, PQCriteriaResult result)
        {
            if (result == null)
                return;

            UpdateConclusion(quantityType, result.Passed);
        }

        /// <summary>
        /// Failed is sticky: once a quantity fails, later passes cannot reset it. For example, Urms
        /// upward passed gives Passed, downward failed gives Failed, and a later passing phase
        /// leaves it Failed. Quantity types missing from _passed are ignored.
        /// </summary>
        private void UpdateConclusion(
            QuantityType quantityType,
            bool passed)
        {
            ResultType curr = ResultType.NotMeasured;

            if (!_passed.TryGetValue(quantityType, out curr))
                return;

            if (curr != ResultType.Failed)
            {
                _passed[quantityType] = passed ?
                    ResultType.Passed :
                    ResultType.Failed;
            }
        }


        IEnumerable<HarmonicRow> GetHarmonics(
            PQDataSingleRecord rec,
            IDictionary<QuantityDef, PQCriteriaResult> resultsDict,
            IDictionary<QuantityDef, PQCriteria> criteriaDict)
        {
            return GetHarmonicsOrInterharmonics(rec, resultsDict, criteriaDict, QuantityType.U, new[] { 95, 100 });
        }

        IEnumerable<HarmonicRow> GetInterharmonics(
           PQDataSingleRecord rec,
           IDictionary<QuantityDef, PQCriteriaResult> resultsDict,
           IDictionary<QuantityDef, PQCriteria> criteriaDict)
        {
            return GetHarmonicsOrInterharmonics(rec, resultsDict, criteriaDict, QuantityType.Uih, new[] { 100 });
        }

        /// <summary>
        /// Collects the harmonic numbers found in per-phase results (PhaseNumber not 0), sorts them
        /// and yields one row per number. For each requested percent, the limit comes from the
        /// phase-less criterion, and values and time shares come from phases 1 to 3. The provider's
        /// phase type goes into the key unchanged, unlike the builders that normalize it to WYE or
        /// DELTA.
        /// </summary>
        IEnumerable<HarmonicRow> GetHarmonicsOrInterharmonics(
            PQDataSingleRecord rec,
            IDictionary<QuantityDef, PQCriteriaResult> resultsDict,
            IDictionary<QuantityDef, PQCriteria> criteriaDict,
            QuantityType harmType,
            int[] percentsToConsider)
        {
            var harmonics = resultsDict.Values
                .Where(v => v.QuantityInfo.QuantityType == harmType && v.QuantityInfo.PhaseNumber != 0);

            var distinctHarmonics = harmonics
                .Select(v => v.QuantityInfo.HarmonicNumber)
                .Distinct()
                .ToArray();

            // Sorting keeps the rows in harmonic-number order no matter what order the dictionary
            // yields.
            Introsort.Sort(distinctHarmonics);

            var phaseType = PhaseTypeProvider.Get(rec);

            foreach (int harmNo in distinctHarmonics)
            {
                var row = new HarmonicRow(harmNo);

                foreach (var p in percentsToConsider)
                {
                    // get threshold
                    var limitDef = new QuantityDef()
                    {
                        QuantityType = harmType,
                        HarmNo = harmNo,
                        PercentIntervals = p
                    };

                    var limit = criteriaDict.GetOrDefault(limitDef);

                    row.SetLimit(p, CoalesceValue(limit, v => v.MaxThreshold));

                    for (int phase = 1; phase <= 3; ++phase)
                    {
                        // get values
                        var qDef = new QuantityDef()
                        {
                            QuantityType = harmType,
                            PhaseNo = phase,
                            PhaseType = phaseType,
                            HarmNo = harmNo,
                            PercentIntervals = p
                        };

                        var pqResult = resultsDict.GetOrDefault(qDef);
                        var t = CalculateT(pqResult);

                        row.SetResult(phase, p, CoalesceValue(
                            pqResult, v => v.MaxPositiveError));

                        row.SetT(phase, p, CoalesceValue(
                            t, v => v.Value));

                        UpdateConclusion(harmType, pqResult);
                    }
                }

                yield return row;
            }
        }

        /// <summary>
        /// Percentage of considered intervals that were outside the limits. For example, 7 of 1008
        /// intervals gives 0.694…, displayed as "0.69". Returns null for a missing result.
        /// </summary>
        private static Nullable<double> CalculateT(PQCriteriaResult result)
        {
            if (result == null)
                return null;

            var interN = result.NumberOfIntervalsOutsideLimits;
            var interC = result.NumberOfIntervalsConsidered;

            return 100.0 * interN / interC;
        }

        /// <summary>
        /// Adds the out-of-limit counts of both directions and divides by the upward result's
        /// considered count. For example, (5 + 3) / 1008 * 100 gives 0.79.
        /// </summary>
        static Nullable<double> GetVoltageTotalT2(
            PQCriteriaResult voltagePosResult,
            PQCriteriaResult voltageNegResult)
        {
            if (voltagePosResult != null && voltageNegResult != null)
            {
                return (
                    (double)voltagePosResult.NumberOfIntervalsOutsideLimits +
                    (double)voltageNegResult.NumberOfIntervalsOutsideLimits) /
                    voltagePosResult.NumberOfIntervalsConsidered *
                    100.0;
            }

            return null;
        }

        /// <summary>
        /// A null item, including a null Nullable&lt;double&gt;, becomes the localized
        /// not-available text. Anything else is projected to a double and formatted with
        /// DoubleToString.
        /// </summary>
        public static string CoalesceValue<T>(T item, Func<T, double> projection)
        {
            if (item == null)
                return Localization.GetString("ReportValueNotAvailable");

            return DoubleToString(projection(item));
        }

        public static string DoubleToString(double value)
        {
            // Two decimals with group separators in the current culture, so 1234.5 becomes
            // "1,234.50" under an English culture.
            return value.ToString("#,##0.00");
        }

        /// <summary>
        /// Runs the calculation with the criteria held by the intervals provider. It then rebuilds
        /// the caller's provider from that provider's settings and list, keeping the original
        /// Standard, so the criteria reported match those applied.
        /// </summary>
        private IPQAnalysisResults GetAnalysisResults(
            PQDataSingleRecord rec,
            IIntervalsProvider gostIntervalsProvider,
            ref IPQCriteriaProvider criteriaProvider)
        {
            var db = new VoltageQualityCalculator(gostIntervalsProvider, gostIntervalsProvider.CriteriaProvider);
            var csv = db.CalculateResults();

            criteriaProvider = new ListCriteriaProvider(
                criteriaProvider.Standard,
                gostIntervalsProvider.CriteriaProvider.Settings,
                gostIntervalsProvider.CriteriaProvider.List);

            return csv;
        }

        /// <summary>
        /// The record's own criteria are used only when the list is non-empty and the record's
        /// standard is EN50160. Any other standard also falls back to GOST defaults built from the
        /// nominal voltage and frequency, with IsFrequencyIsolated off.
        /// </summary>
        private static IPQCriteriaProvider GetCriteriaProvider(PQDataSingleRecord rec)
        {
            var analysisSettings = CriteriaProviderFactory.GetAnalysisSettingsForRecord(rec);
            var data = rec.PQRecord.PQVoltageQualityData;
            var criteriaList = data.CriteriaList;

            // vratiti ovde podrazumevane kriterijume
            // ako korisnik nije seo da kreira nove
            if (criteriaList.Count == 0 || data.PQStandard != PQStandard.EN50160)
            {
                return GOSTP54149DefaultCriteriaProvider.GetDefault(
                    new AnalysisSettings()
                    {
                        NominalVoltage = rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage,
                        NominalFrequency = rec.PQRecordProperties.ActualSettingsUsed.NominalFrequency,
                        IsFrequencyIsolated = false
                    }, rec);
            }

            // analysisSettings is only needed on this path, where the record's list is wrapped
            // as-is under EN50160.
            return new ListCriteriaProvider(
                PQStandard.EN50160,
                analysisSettings,
                criteriaList);
        }
    }
}
