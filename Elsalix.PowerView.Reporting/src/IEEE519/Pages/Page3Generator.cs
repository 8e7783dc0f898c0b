/*
 * Builds the IEEE 519 current-harmonics page of a Stimulsoft report from one power-quality record.
 * Generate creates a TDD calculator and a harmonic evaluator, then turns their per-phase figures
 * into table rows, report variables and a TDD trend chart. Along the way it collects one pass/fail
 * Result for TDD and one for the individual harmonics. The private helpers read the two
 * calculators, which only Generate assigns, so they depend on being called from Generate after
 * those fields are set.
 */
namespace Elsalix.PowerView.Reporting.IEEE519.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common;
    using Common.Chart;
    using Common.Chart.Axis;
    using Common.Interfaces;
    using PQ;
    using Presentation;
    using Resources;
    using Stimulsoft.Base;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Dictionary;

    internal class Page3Generator : IGeneratePage
    {
        private readonly StiReport _report;
        private readonly ISupportShortCurrent _reportSettings;
        private readonly PQDataSingleRecord _rec;
        private readonly double _percentile;
        private readonly ReportTypeEnum _recordIntervalType;
        private readonly PQStandard _standard;
        private readonly IShortCircuitCurrent _iscCalculator;
        private readonly IPassFailString _passFailString;
        /// <summary>
        /// Phases are numbered from 1 up to this count in every loop below, so phase 2 produces the
        /// row key "L2Value".
        /// </summary>
        private readonly int _noPhases;
        /// <summary>
        /// Assigned in Generate and read by GenerateTdd and AddTrendCharts; it stays null until
        /// Generate runs.
        /// </summary>
        private Ieee519TddCalculator _tddCalc;
        /// <summary>
        /// Assigned in Generate; EffectivePerc reads from it, so that property is only usable after
        /// Generate.
        /// </summary>
        private CurrentHarmonicsEvaluator _harmonicCalculator;

        public Page3Generator(IStiReport report, PQDataSingleRecord rec,
            ISupportShortCurrent reportSettings, double percentile, ReportTypeEnum recordIntervalType,
            PQStandard standard, IShortCircuitCurrent iscCalculator, IPassFailString passFailString)
        {
            _report = (StiReport)report;
            _rec = rec;
            _reportSettings = reportSettings;
            _percentile = percentile;
            _recordIntervalType = recordIntervalType;
            _standard = standard;
            _iscCalculator = iscCalculator;
            _passFailString = passFailString;
            _noPhases = _rec.GetPhaseCount();
        }

        public void Generate()
        {
            // Results is replaced on every call. If the early return below is taken, it stays an
            // empty list rather than null.
            Results = new List<Result>();

            _tddCalc = GetTddCalculator(_percentile, _rec);
            // The evaluator takes the TDD limits from the TDD calculator, so the TDD calculator
            // has to be built first.
            _harmonicCalculator = new CurrentHarmonicsEvaluator(_rec, _tddCalc.GetTddLimits(), _reportSettings.ReportSettingsMaxLoadCurr, _reportSettings.ReportSettingsIncludeFlaggedEvents, _reportSettings.ReportSettingsIncludeInterrupts);
            var harmData = _harmonicCalculator.CheckAppropriate(_percentile).ToList();

            // With no harmonic data the page registers no variables, rows or chart. This also
            // keeps GenerateCurrHarmonics from calling Min and Max on an empty list.
            if (!harmData.Any())
            {
                return;
            }

            IEEE519CurrentResources.Culture = Localization.CurrentCulture;

            // The TDD row comes first, followed by one row per harmonic number. Results receives
            // entries in the same order.
            var rows = new List<IEEE519HarmonicRow>();
            rows.Add(GenerateTdd());
            rows.AddRange(GenerateCurrHarmonics(harmData));

            string nomVolt = Localization.GetValueWithUnit(_reportSettings.ReportSettingsBusVoltage, Unit.Volts) + HtmlHelper.TextSubscript(Localization.GetLLLN(_iscCalculator.PhaseType));
            _report.Register(new StiVariable("", "Measurement_NominalVoltage", nomVolt));
            _report.Register(new StiVariable("", "Measurement_LoadCurrent", Localization.GetValueWithUnit(_reportSettings.ReportSettingsMaxLoadCurr, Unit.Amps)));
            _report.Register(new StiVariable("", "Measurement_ShortCurrent", Localization.GetValueWithUnit(_iscCalculator.CalculateShortCircuitCurrent(), Unit.Amps)));
            _report.Register(new StiVariable("", "CurrHarmCriteria", Localization.GetString("QTypeCurrent") + ": " + _tddCalc.TddCriteria.GetDescription() + ", " + _tddCalc.GetTddLimits().GetCriteriaString()));
            _report.Register(new StiVariable("", "CurrHarmCriteria_Short", _tddCalc.TddCriteria.GetDescription() + "<br>" + _tddCalc.GetTddLimits().GetCriteriaString()));
            _report.Register(new StiVariable("", "CurrHarmMeas", string.Format(IEEE519CurrentResources.CurrHarmMeasuredQuantity, Localization.GetDurationLong(TimeSpan.FromSeconds(_rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration)))));
            _report.Register(new StiVariable("", "CurrHarmLimits", string.Format(IEEE519CurrentResources.CurrTddLimit, _percentile, _tddCalc.GetTddLimits().GetLimit()) + Environment.NewLine + string.Format(IEEE519CurrentResources.CurrHarmLimit, _percentile)));
            _report.Register(new StiVariable("", "Section", _tddCalc.TddCriteria.Section));
            _report.Register(new StiVariable("", "Standard", _tddCalc.TddCriteria.Standard));

            string shortTime = IEEE519CurrentResources.ShortTime;
            // Daily reports use the very-short-time wording in both titles; every other interval
            // type keeps the short-time wording.
            if (_recordIntervalType == ReportTypeEnum.Daily)
            {
                shortTime = IEEE519CurrentResources.VeryShortTime;
            }
            _report.Register(new StiVariable("", "VoltHarmThd95Title", string.Format(IEEE519VoltageResources.VoltHarmThdTitle, shortTime, _percentile)));

            _report.Register(new StiVariable("", "CurrHarmTddTitle", string.Format(IEEE519CurrentResources.CurrHarmTddTitle, shortTime, _percentile)));

            // The range starts one interval before the first timestamp. For example, a first stamp
            // of 10:10 with a 600 s interval shows 10:00, and the range ends at the last
            // timestamp.
            _report.Register(new StiVariable("", "Measurement_Date",
                Localization.GetLongDateTimeWithoutMs(_rec.PQTimeAxis.ActualDateTime.FirstOrDefault() - TimeSpan.FromSeconds(_rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration))
                + " - " + Localization.GetLongDateTimeWithoutMs(_rec.PQTimeAxis.ActualDateTime.LastOrDefault())));

            _report.Register("IEEE519CurrHarmonicRow", rows);

            StiComponent effecMeasPerComponent = _report.GetComponentByName("DataBandEffectiveMeasPeriod");
            // The effective-measurement band is shown, and its variable registered, only when
            // flagged events are excluded from the data.
            if (effecMeasPerComponent != null)
            {
                effecMeasPerComponent.Enabled = !_reportSettings.ReportSettingsIncludeFlaggedEvents;
            }

            if (!_reportSettings.ReportSettingsIncludeFlaggedEvents)
            {
                _report.Register(new StiVariable("", "Measurement_EffectiveMeasPeriod", Localization.GetValueWithUnit(EffectivePerc, Unit.Percent)));
            }

            AddTrendCharts();
        }

        private Ieee519TddCalculator GetTddCalculator(double percentile, PQDataSingleRecord rec)
        {
            var tddCriteriaProvider = new TddCriteriaProvider();
            var result = new Ieee519TddCalculator(
                tddCriteriaProvider.GetTddCriteria(_standard, percentile, _recordIntervalType, _reportSettings.ReportSettingsBusVoltage),
                _iscCalculator,
                _reportSettings.ReportSettingsMaxLoadCurr,
                rec,
                _reportSettings.ReportSettingsIncludeFlaggedEvents,
                _reportSettings.ReportSettingsIncludeInterrupts);

            return result;
        }

        /// <summary>
        /// Tdd results for each phase
        /// </summary>
        /// <note>Only the first PQMeasurement of each phase is plotted</note>
        private void AddTrendCharts()
        {
            IList<PQMeasurement> trends = new List<PQMeasurement>();
            for (int phase = 1; phase <= _noPhases; phase++)
            {
                // First throws if a phase's TDD result has no measurements.
                var result = _tddCalc.GetTdd(phase).PQMeasurements.First();
                trends.Add(result);
            }

            var chartPlotter = new ChartPlotter(new ChartPlotterAxis(), new NoYAxisScaling());
            var constantLines = new List<IConstantLine>();
            var limit = _tddCalc.GetTddLimits().GetLimit();
            constantLines.AddRange(new ConstantLinesFactorySimple().FromSingleValue(limit));
            chartPlotter.TimePlot(this._report, _rec.PQTimeAxis.ActualDateTime, trends, "ChartTdd", constantLines);
        }

        /// <summary>
        /// TDD calcualtes TDD per phase
        /// TDD requirement is TDD limit in %
        /// </summary>
        private IEEE519HarmonicRow GenerateTdd()
        {
            // The limit is formatted with two decimals, so a limit of 5 appears as "5.00".
            double tddLimit = _tddCalc.GetTddLimits().GetLimit();
            var row = new IEEE519HarmonicRow()
            {
                Requirement = tddLimit.ToString("0.00"),
                HarmNo = Localization.GetString("TDD")
            };

            var start = _rec.PQTimeAxis.ActualDateTime.First();
            var end = _rec.PQTimeAxis.ActualDateTime.Last();
            var result = new Result(QuantityType.CurrentTDD, _percentile, _rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration, start, end, _recordIntervalType);

            for (int phase = 1; phase <= _noPhases; phase++)
            {
                // The value compared is the maximum TDD that GetMaxTddForPhase returns for this
                // phase at the configured percentile.
                var tdd = _tddCalc.GetMaxTddForPhase(phase, _percentile);
                row.Set(string.Format("L{0}Value", phase), tdd);
                // The comparison is strict, so a TDD exactly equal to the limit is marked as a
                // fail.
                bool pass = tdd < tddLimit;
                string passString = _passFailString.GetColoredString(pass);
                // SetPassFail is only called while the Result still reports passing. Once one
                // phase fails, a later passing phase cannot turn the overall result back to
                // passed.
                if (result.Passed) { result.SetPassFail(pass); }
                row.SetPassFail(phase, passString);
            }

            Results.Add(result);
            return row;
        }

        private IEnumerable<IEEE519HarmonicRow> GenerateCurrHarmonics(IList<TddSpecificHarmonic> results)
        {
            // Rows cover every harmonic number from the lowest to the highest present, inclusive.
            // For example, data for harmonics 2 and 5 yields rows for 2, 3, 4 and 5.
            var startHarm = results.Min(x => x.HarmNo);
            var endHarm = results.Max(x => x.HarmNo);

            var start = _rec.PQTimeAxis.ActualDateTime.First();
            var end = _rec.PQTimeAxis.ActualDateTime.Last();
            var result = new Result(QuantityType.CurrentHarmonic, _percentile, _rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration, start, end, _recordIntervalType);

            // Each harmonic number in the range needs an entry for every phase, because First
            // throws InvalidOperationException when no match exists.
            for (int harmNo = startHarm; harmNo <= endHarm; harmNo++)
            {
                var row = new IEEE519HarmonicRow(harmNo);

                // The requirement shown for a harmonic is the limit of its first matching entry,
                // whichever phase that entry belongs to.
                row.Requirement = results.First(x => x.HarmNo == harmNo).TddLimit.Limit.ToString("0.00");
                for (int phase = 1; phase <= _noPhases; phase++)
                {
                    row.Set(string.Format("L{0}Value", phase), results.First(x => x.HarmNo == harmNo && x.PhaseNo == phase).Value);
                    var pass = results.First(x => x.HarmNo == harmNo && x.PhaseNo == phase).Pass;
                    var passString = _passFailString.GetColoredString(pass);
                    // This uses the same latching rule as the TDD row: the first failing harmonic
                    // or phase fixes the overall result as failed.
                    if (result.Passed) { result.SetPassFail(pass); }
                    row.SetPassFail(phase, passString);
                }

                // This method is lazy, so nothing runs until the rows are enumerated. Generate
                // enumerates them fully with AddRange.
                yield return row;
            }

            // This line runs only after the last row has been yielded, so the harmonic Result is
            // added only if the sequence is enumerated to the end.
            Results.Add(result);
        }

        /// <summary>
        /// This is the evaluator's effective-measurement percentage, which Generate registers only
        /// when flagged events are excluded.
        /// </summary>
        private double EffectivePerc
        {
            get
            {
                return _harmonicCalculator.EffectivePerc;
            }
        }

        /// <summary>
        /// This property stays null until Generate first runs, and Generate fills it with at most
        /// two Results: TDD first, then the harmonics.
        /// </summary>
        public IList<Result> Results { get; private set; }
    }
}
