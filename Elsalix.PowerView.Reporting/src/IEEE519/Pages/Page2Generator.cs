/*
 * Builds the voltage-harmonics page of an IEEE 519 report from one power-quality record. Generate
 * first turns every voltage harmonic channel of order 2 and up, and every THD channel, into
 * percent-of-bus-voltage series. Depending on the settings, it blanks to NaN the intervals that
 * are flagged or that overlap a multiphase interrupt. VoltageHarmThdResults turns those series
 * into per-phase values with pass flags. Those values feed a table whose first row is THD and
 * whose later rows are harmonic orders. Report variables, the table data source and a THD trend
 * chart are registered on the shared StiReport, and pass/fail summaries gather in Results while
 * the table is enumerated.
 */
using Itenso.TimePeriod;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;
using static Elsalix.PowerView.PQ.RecordMultiphaseEventsProvider;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.Reporting.Common.Chart.Axis;
using Elsalix.PowerView.Reporting.IEEE519.Resources;
using Stimulsoft.Report;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.IEEE519.Pages
{
    /// <summary>
    /// Each instance fills one page of the report passed in and is meant for a single Generate
    /// call, since Results and EffectivePerc are filled during that call.
    /// </summary>
    internal class Page2Generator : IGeneratePage
    {
        private readonly StiReport _report;
        private readonly IEEE519ReportSettings _reportSettings;
        private readonly PQDataSingleRecord _rec;

        private readonly double _percentile;
        private readonly Page1Model _pageModel;
        private readonly ReportTypeEnum _recordIntervalType;
        private readonly int _noPhases;
        private readonly VoltageHarmThdResults _voltHarmThdResults;
        /// <summary>
        /// Decides which nonzero flag codes count as a flagged interval; both series builders ask
        /// it per interval.
        /// </summary>
        private readonly IFlagIntervalChecker _flagIntervalChecker = new FlagIntervalChecker(new DefaultApplicableFlagCodes());
        /// <summary>
        /// Gets a THD summary and then a harmonic summary, but only as the sequence from
        /// GenerateHarmonicsTable is enumerated, not when Generate returns.
        /// </summary>
        public IList<Result> Results { get; } = new List<Result>();

        public Page2Generator(StiReport report, PQDataSingleRecord rec, IEEE519ReportSettings reportSettings, double percentile, Page1Model pageModel, ReportTypeEnum recordIntervalType)
        {
            _report = report;
            _rec = rec;
            _reportSettings = reportSettings;
            _percentile = percentile;
            _pageModel = pageModel;
            _recordIntervalType = recordIntervalType;
            // Sets how many phases the table, THD row and chart loop over, phases 1 to this count.
            _noPhases = _rec.GetPhaseCount();

            _voltHarmThdResults = new VoltageHarmThdResults(_pageModel, _percentile);
        }

        public void Generate()
        {
            var thdHarmMeasurements = GetVoltageHarmonics();
            // Materialised because the iterator would otherwise run again, and rebuild every
            // series, once for CalculateThd and again for AddTrendCharts.
            var thdMeasurements = GetVoltageTHD().ToList();

            var results = new List<HarmonicValueMeasurement>();
            // Harmonic results come first and THD results second; the table code tells them apart
            // by HarmNo, with -1 marking THD.
            results.AddRange(_voltHarmThdResults.CalculateHarm(thdHarmMeasurements));
            results.AddRange(_voltHarmThdResults.CalculateThd(thdMeasurements));

            IEEE519VoltageResources.Culture = Localization.CurrentCulture;
            // Nominal voltage text: the bus voltage with its unit, followed by a subscripted
            // line-to-line or line-to-neutral marker taken from the calculator's phase type.
            var mainsSignalVoltage = Localization.GetValueWithUnit(_reportSettings.ReportSettingsBusVoltage, Unit.Volts) + HtmlHelper.TextSubscript(Localization.GetLLLN(_reportSettings.GetCalculator().PhaseType));
            _report.Register(new StiVariable("", "Measurement_NominalVoltage", mainsSignalVoltage));
            _report.Register(new StiVariable("", "VoltHarm95Meas", string.Format(IEEE519VoltageResources.VoltHarmMeasuredQuantity, Localization.GetDurationLong(TimeSpan.FromSeconds(_rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration)))));
            _report.Register(new StiVariable("", "VoltHarm95Limit", string.Format(IEEE519VoltageResources.VoltThdLimit, _percentile, _pageModel.Limit.Thd) + "\n" + string.Format(IEEE519VoltageResources.VoltHarmLimit, _percentile, _pageModel.Limit.Harmonic)));
            _report.Register(new StiVariable("", "Thd_Limit", Localization.GetString("QTypeVoltage") + ": " + _pageModel.Limit.GetCriteriaString()));
            _report.Register(new StiVariable("", "Thd_Limit_Short", _pageModel.Limit.GetCriteriaString()));

            string intervalPostfix = IEEE519VoltageResources.ShortTime;
            if (_recordIntervalType == ReportTypeEnum.Daily)
                intervalPostfix = IEEE519VoltageResources.VeryShortTime;

            _report.Register(new StiVariable("", "VoltHarmThd95Title", string.Format(IEEE519VoltageResources.VoltHarmThdTitle, intervalPostfix, _percentile)));
            // The range starts one interval before the first timestamp, so the first interval is
            // covered in full; with a first stamp of 10:10 and a 600 s interval it reads from
            // 10:00.
            _report.Register(new StiVariable("", "Measurement_Date",
                string.Format(Localization.GetLongDateTimeWithoutMs(_rec.PQTimeAxis.ActualDateTime.FirstOrDefault() - TimeSpan.FromSeconds(_rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration))
                + " - " + Localization.GetLongDateTimeWithoutMs(_rec.PQTimeAxis.ActualDateTime.LastOrDefault()))));
            // The effective-period band and its variable exist only when flagged intervals are
            // excluded, because only then are intervals blanked and the percentage meaningful.
            _report.GetComponentByName("DataBandEffectiveMeasPeriod").Enabled = !_reportSettings.ReportSettingsIncludeFlaggedEvents;
            if (!_reportSettings.ReportSettingsIncludeFlaggedEvents)
            {
                // EffectivePerc was set by GetVoltageHarmonics at the start of this method; THD
                // processing never sets it.
                _report.Register(new StiVariable("", "Measurement_EffectiveMeasPeriod", Localization.GetValueWithUnit(EffectivePerc, Unit.Percent)));
            }

            // Lazy sequence: the report pulls rows from it, and Results is filled only during that
            // enumeration.
            var iee519Table = GenerateHarmonicsTable(results, _pageModel.Limit);
            _report.Register("IEEE519HarmonicRow", iee519Table);

            AddTrendCharts(thdMeasurements);
        }

        /// <summary>
        /// Stores the effective-period percentage computed from one series, where NaN entries are
        /// the blanked intervals.
        /// </summary>
        private void UpdateEffectivePerc(IList<float> percentValues)
        {
            EffectivePerc = new EffectivePeriodCalculator().Calculate(percentValues);
        }

        private IEnumerable<PQMeasurement> GetVoltageHarmonics()
        {
            var voltagePhaseType = _rec.GetPhaseType();
            // Harmonic order 1 is left out, and only channels whose phase type matches the
            // record's are used.
            var harmonics = _rec.PQRecord.PQChannels.Where(x => x.QuantityInfo.QuantityType == QuantityType.VoltageHarmonic && x.QuantityInfo.PhaseType == voltagePhaseType && x.QuantityInfo.HarmonicNumber >= 2);
            var multiphaseInterrupts = new RecordInterruptsProvider(_rec).GetMultiphase();
            // A concurrent queue because the channels are processed in parallel; the order of the
            // series it returns is not fixed.
            var results = new ConcurrentQueue<PQMeasurement>();

            Parallel.ForEach(harmonics, (harmonic, state, index) =>
            {
                var flagsProvider = _rec.FlagsProvider;

                // A channel with no 150-cycle average series is skipped; the return only ends this
                // channel's iteration.
                var intervalMeasurements = harmonic.PQMeasurements.FirstOrDefault(x => x.IntervalType == IntervalType.Avg150Cycle);
                if (intervalMeasurements is null)
                {
                    return;
                }

                var flags = flagsProvider.GetFlags(intervalMeasurements.QuantityInfo);
                // Factor from stored values to percent of bus voltage; if the prefix ratio is 1
                // and the bus voltage is 480, 9.6 × (1/480 × 100) gives 2.0 %.
                var ratio = PQConversion.GetRatioFromUnitPrefix(intervalMeasurements.UnitInfo.UnitPrefix) / _reportSettings.ReportSettingsBusVoltage * 100;
                var percentValues = new float[intervalMeasurements.Length];
                if (_reportSettings.ReportSettingsIncludeFlaggedEvents || _rec.PQRecord.Flags.Length != intervalMeasurements.Length) //hack for stray events that have smaller flag array than n o measurement
                {
                    for (int i = 0; i < intervalMeasurements.Length; i++)
                    {

                        // With interrupts excluded, a flagged interval stays only if no multiphase
                        // interrupt overlaps it; unflagged intervals, empty flag arrays and
                        // included interrupts keep the raw percentage.
                        if (!_reportSettings.ReportSettingsIncludeInterrupts)
                        {
                            if (flags.Length != 0)
                            {
                                bool isIntervalFlagged = _flagIntervalChecker.IsIntervalFlagged(new PQFlag(flags[i]));
                                if (isIntervalFlagged)
                                {
                                    percentValues[i] = (float)(intervalMeasurements[i] * ratio);
                                    if (multiphaseInterrupts != null)
                                    {
                                        DateTime currentDateTime = _rec.PQTimeAxis.ActualDateTime[i];
                                        // The interval's window runs from the previous timestamp
                                        // to this one; the first sample has no predecessor, so its
                                        // window is one interval duration long.
                                        DateTime prevDateTime = currentDateTime.AddSeconds(-_rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration);
                                        if (i != 0)
                                        {
                                            prevDateTime = _rec.PQTimeAxis.ActualDateTime[i - 1];
                                        }

                                        foreach (var multiphaseInterrupt in multiphaseInterrupts)
                                        {
                                            var interruptTimeRange = new TimeRange(multiphaseInterrupt.StartTime, multiphaseInterrupt.EndTime);
                                            var interruptIntersectTimeRange = new TimeRange(prevDateTime, currentDateTime);
                                            // Any single overlapping interrupt blanks the value;
                                            // with a 10:00–10:10 window, an interrupt from 10:05
                                            // to 10:06 turns it to NaN.
                                            if (interruptTimeRange.IntersectsWith(interruptIntersectTimeRange))
                                            {
                                                percentValues[i] = float.NaN;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    percentValues[i] = (float)(intervalMeasurements[i] * ratio);
                                }
                            }
                            else
                            {
                                percentValues[i] = (float)(intervalMeasurements[i] * ratio);
                            }
                        }
                        else
                        {
                            percentValues[i] = (float)(intervalMeasurements[i] * ratio);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < intervalMeasurements.Length; i++)
                    {
                        // A zero flag never counts as flagged, so the checker is skipped for it.
                        if (flags[i] == 0)
                        {
                            percentValues[i] = (float)(intervalMeasurements[i] * ratio);
                            continue;
                        }

                        // In this branch flagged events are excluded, so any interval the checker
                        // marks becomes NaN and is left out downstream.
                        bool isIntervalFlagged = _flagIntervalChecker.IsIntervalFlagged(new PQFlag(flags[i]));
                        if (!isIntervalFlagged)
                        {
                            percentValues[i] = (float)(intervalMeasurements[i] * ratio);
                        }
                        else
                        {
                            percentValues[i] = float.NaN;
                        }
                    }
                }

                // Called from every parallel iteration, so each harmonic channel overwrites the
                // same property and no channel order decides which value stays.
                UpdateEffectivePerc(percentValues);

                // The new channel carries a quantity with the source phase number and harmonic
                // order, and the percent series is taken back out of it for the results.
                var updatedChannel = new PQChannel(new QuantityInfo(QuantityType.VoltageHarmonic, voltagePhaseType, harmonic.QuantityInfo.PhaseNumber, harmonic.QuantityInfo.IntervalType, harmonic.QuantityInfo.HarmonicNumber), new PQMeasurement(IntervalType.HarmAvgPerc, Unit.Percent, percentValues));

                results.Enqueue(updatedChannel.PQMeasurements.First());
            });

            return results;
        }

        private IEnumerable<PQMeasurement> GetVoltageTHD()
        {
            var voltagePhaseType = _rec.GetPhaseType();
            // Same selection as for harmonics but for THD channels, with no harmonic-order filter.
            var thd = _rec.PQRecord.PQChannels.Where(x => x.QuantityInfo.QuantityType == QuantityType.VoltageTHD && x.QuantityInfo.PhaseType == voltagePhaseType);
            var multiphaseInterrupts = new RecordInterruptsProvider(_rec).GetMultiphase();
            
            foreach (var voltThd in thd)
            {
                var flagsProvider = _rec.PQRecord.FlagsProvider;

                // Total distortion is read from the absolute THD interval series. Harmonics use the
                // 150-cycle series instead.
                var intervalMeasurements = voltThd.PQMeasurements.FirstOrDefault(x => x.IntervalType == IntervalType.THDabsAvg);
                if (intervalMeasurements is null)
                {
                    // break, not continue: the first THD channel without that series stops all
                    // remaining phases.
                    break;
                }

                var flags = flagsProvider.GetFlags(intervalMeasurements.QuantityInfo);
                var voltThdValues = intervalMeasurements.AsArray;
                // Same percent-of-bus-voltage factor as in GetVoltageHarmonics.
                var ratio = PQConversion.GetRatioFromUnitPrefix(intervalMeasurements.UnitInfo.UnitPrefix) / _reportSettings.ReportSettingsBusVoltage * 100;
                var percentValues = new float[voltThdValues.Length];
                // Unlike the harmonic path, the full per-interval check below runs only when
                // flagged events are excluded and the channel has flags; otherwise this branch
                // applies.
                if (_reportSettings.ReportSettingsIncludeFlaggedEvents || flags.Length == 0)
                {
                    for (int i = 0; i < voltThdValues.Length; i++)
                    {
                        // Same interrupt-overlap rule as in GetVoltageHarmonics: with interrupts
                        // excluded, flagged intervals overlapping a multiphase interrupt become
                        // NaN.
                        if (!_reportSettings.ReportSettingsIncludeInterrupts)
                        {
                            if (flags.Length != 0)
                            {
                                bool isIntervalFlagged = _flagIntervalChecker.IsIntervalFlagged(new PQFlag(flags[i]));
                                if (isIntervalFlagged)
                                {
                                    percentValues[i] = (float)(voltThdValues[i] * ratio);
                                    if (multiphaseInterrupts != null)
                                    {
                                        DateTime currentDateTime = _rec.PQTimeAxis.ActualDateTime[i];
                                        DateTime prevDateTime = currentDateTime.AddSeconds(-_rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration);
                                        if (i != 0)
                                        {
                                            prevDateTime = _rec.PQTimeAxis.ActualDateTime[i - 1];
                                        }
                                        
                                        foreach (var multiphaseInterrupt in multiphaseInterrupts)
                                        {
                                            var interruptTimeRange = new TimeRange(multiphaseInterrupt.StartTime, multiphaseInterrupt.EndTime);
                                            var interruptIntersectTimeRange = new TimeRange(prevDateTime, currentDateTime);
                                            if (interruptTimeRange.IntersectsWith(interruptIntersectTimeRange))
                                            {
                                                percentValues[i] = float.NaN;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    percentValues[i] = (float)(voltThdValues[i] * ratio);
                                }
                            }
                            else
                            {
                                percentValues[i] = (float)(voltThdValues[i] * ratio);
                            }
                        }
                        else
                        {
                            percentValues[i] = (float)(voltThdValues[i] * ratio);
                        }
                    }
                }
                else
                {
                    // Every interval is passed to the checker here, including zero flags, which
                    // the harmonic path short-circuits.
                    for (int i = 0; i < voltThdValues.Length; i++)
                    {
                        bool isIntervalFlagged = _flagIntervalChecker.IsIntervalFlagged(new PQFlag(flags[i]));
                        if (!isIntervalFlagged)
                        {
                            percentValues[i] = (float)(voltThdValues[i] * ratio);
                        }
                        else
                        {
                            percentValues[i] = float.NaN;
                        }
                    }
                }

                // Output is tagged THDpercAvg in percent, with the source phase number kept so
                // that AddTrendCharts can select it by phase.
                var updatedChannel = new PQChannel(new QuantityInfo(QuantityType.VoltageTHD, voltagePhaseType, voltThd.QuantityInfo.PhaseNumber), new PQMeasurement(IntervalType.THDpercAvg, Unit.Percent, percentValues));

                yield return updatedChannel.PQMeasurements.First();
            }
        }

        /// <summary>
        /// Effective-period percentage shown on the page, written only by UpdateEffectivePerc.
        /// </summary>
        private double EffectivePerc { get; set; }

        private void AddTrendCharts(IEnumerable<PQMeasurement> thdMeas)
        {
            var measurements = new List<PQMeasurement>();
            // Picks one THD series per phase in phase order; the first missing phase ends the
            // loop, so with phases 1 and 3 present only phase 1 is plotted.
            for (int phaseNo = 1; phaseNo <= _noPhases; phaseNo++)
            {
                var m = thdMeas.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == phaseNo);
                if (m is null)
                {
                    break;
                }

                measurements.Add(m);
            }

            var thd = _pageModel.Limit.Thd;

            var constantLines = new List<IConstantLine>();
            // Draws a horizontal line at the THD limit on the chart.
            constantLines.AddRange(new ConstantLinesFactorySimple().FromSingleValue(thd));

            // Plots the selected series against the record's timestamps into the report's ChartThd
            // component, with NoYAxisScaling for the Y axis.
            var chartPlotter = new ChartPlotter(new ChartPlotterAxis(), new NoYAxisScaling());
            chartPlotter.TimePlot(_report, _rec.PQTimeAxis.ActualDateTime, measurements, "ChartThd", constantLines);
        }

        private IEnumerable<IEEE519HarmonicRow> GenerateHarmonicsTable(IEnumerable<HarmonicValueMeasurement> results, VoltageDistortion applicableVoltageDistortion)
        {
            var startHarm = 0;
            var endHarm = -1;
            // The harmonic-order range comes from non-negative HarmNo values; with none, start 0
            // and end -1 leave the row loop empty.
            if (results.Any(x => x.HarmNo >= 0))
            {
                startHarm = results.Where(x => x.HarmNo >= 0).Min(x => x.HarmNo);
                endHarm = results.Where(x => x.HarmNo >= 0).Max(x => x.HarmNo);
            }
            // The THD row is always yielded first; GenerateThd runs only when the caller asks for
            // the first row.
            yield return GenerateThd(results.ToList(), applicableVoltageDistortion);
            var intervalStart = _rec.PQTimeAxis.ActualDateTime.First();
            var intervalEnd = _rec.PQTimeAxis.ActualDateTime.Last();
            var result = new Result(QuantityType.VoltageHarmonic, _percentile, _rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration, intervalStart, intervalEnd, _recordIntervalType);
            // Every order from the lowest to the highest is listed; First and Single throw unless
            // each order in that range has exactly one result for every phase.
            for (int i = startHarm; i <= endHarm; i++)
            {
                var current = new IEEE519HarmonicRow(i)
                {
                    Requirement = applicableVoltageDistortion.Harmonic.ToString("0.00")
                };
                for (int phase = 1; phase <= _noPhases; phase++)
                {
                    current.Set($"L{phase}Value", results.First(x => x.HarmNo == i && x.PhaseNo == phase).Value);
                    var pass = results.Single(x => x.HarmNo == i && x.PhaseNo == phase).Pass;
                    var passText = HtmlHelper.ColoredStatusString(pass);
                    // SetPassFail is called only while the summary still passes, so once a failing
                    // cell is recorded the later cells do not touch it.
                    if (result.Passed)
                        result.SetPassFail(pass);
                    current.SetPassFail(phase, passText);
                }

                yield return current;
            }
            // Reached only when the enumeration runs to the end; each full enumeration adds one
            // more harmonic summary.
            Results.Add(result);
        }

        private IEEE519HarmonicRow GenerateThd(IEnumerable<HarmonicValueMeasurement> results, VoltageDistortion applicableVoltageDistortion)
        {
            var intervalStart = _rec.PQTimeAxis.ActualDateTime.First();
            var intervalEnd = _rec.PQTimeAxis.ActualDateTime.Last();
            var voltageHarmonicsResult = new Result(QuantityType.VoltageTHD, _percentile, _rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration, intervalStart, intervalEnd, _recordIntervalType);

            var thdRow = new IEEE519HarmonicRow
            {
                Requirement = applicableVoltageDistortion.Thd.ToString("0.00"), HarmNo = Localization.GetString("THD")
            };
            for (int phase = 1; phase <= _noPhases; phase++)
            {
                // THD results carry HarmNo -1; the first phase without one ends the row, leaving
                // the later phase columns unset.
                var res = results.FirstOrDefault(x => x.HarmNo == -1 && x.PhaseNo == phase);
                if (res is null)
                {
                    break;
                }

                thdRow.Set($"L{phase}Value", res.Value);
                var pass = results.Single(x => x.HarmNo == -1 && x.PhaseNo == phase).Pass;
                var passText = HtmlHelper.ColoredStatusString(pass);
                // As in the harmonic rows, the summary is updated only until the first failing
                // phase.
                if (voltageHarmonicsResult.Passed)
                    voltageHarmonicsResult.SetPassFail(pass);
                thdRow.SetPassFail(phase, passText);
            }
            // Added each time the row sequence is enumerated, before any harmonic row is yielded.
            Results.Add(voltageHarmonicsResult);

            return thdRow;
        }
    }
}
