/*
 * Fills the measurement tables of the LANRIMEX report from one record. One aggregator is built
 * from the record's logged interval length and the start and stop times of the settings. It is
 * shared by all four table builders, so every table batches the same intervals. The harmonic rows
 * are made per phase and rated by an IEEE 519-2014 TDD calculator set up from the settings' bus
 * voltage, maximum load current and event options. Each sequence becomes a list before it is
 * registered, so the report receives finished rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Itenso.TimePeriod;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.IEEE519;
using Elsalix.PowerView.V3.Common.Mean;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
    public partial class LanrimexReportGenerator
    {
        partial void AddMeasurementTables(StiReport report, PQDataSingleRecord rec, LanrimexReportSettings settings, IIntervalsProvider intervalsProvider)
        {
            var scaler = new BasicScaler();
            // Built once and handed to every table below, so all tables group the same batches.
            var aggregator = GetAggregator(rec, settings);
            // The names given to RegData are the data source names the report template binds to,
            // so renaming one breaks that binding.
            report.RegData("MeasurementResultRow", new ReportMeasurementResultsTable(intervalsProvider, scaler, aggregator).GetResults(settings.ReportSettingsMaxLoadCurr).ToList());
            report.RegData("MeasurementResultLineRow", new ReportMeasurementResultsLineTable(rec, aggregator, scaler).GetResults().ToList());
            report.RegData("MinMaxResultRow", new MinMaxResultsTable(rec, aggregator).GetResults().ToList());
            report.RegData("HarmonicMeasurementResult", GetHarmonicMeasurementResults(rec, settings, intervalsProvider, aggregator).ToList());
        }

        /// <summary>
        /// Batches of one logged interval over the monitoring period of the settings.
        /// </summary>
        private static RecordIntervalAggregator GetAggregator(PQDataSingleRecord rec, LanrimexReportSettings settings)
        {
            // IntervalDuration is taken as seconds and cut to whole seconds: 600 gives a
            // ten-minute interval, used both as the trimmer's step and as the grouping width.
            var intervalDuration = (int)rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
            var interval = TimeSpan.FromSeconds(intervalDuration);
            var batchIndexProvider = new GroupedBatchIndexProvider(
                rec.PQTimeAxis,
                new BatchIndexTrimmer(interval, intervalDuration),
                new TimeRange(settings.ActualStartTime, settings.ActualStopTime, false),
                new GroupingFunction(interval),
                false, true, true);
            return new RecordIntervalAggregator(batchIndexProvider, interval);
        }

        /// <summary>
        /// One voltage and one current row per phase, evaluated against the IEEE 519-2014 limits
        /// for the bus voltage of the settings.
        /// </summary>
        private IEnumerable<HarmonicMeasurementResult> GetHarmonicMeasurementResults(PQDataSingleRecord rec,
            LanrimexReportSettings settings, IIntervalsProvider intervalsProvider, IRecordIntervalAggregator aggregator)
        {
            IGetTddCriteria tddCriteria = new TddCriteriaProvider().GetTddCriteria(PQStandard.Standard519_2014, 95.0, ReportTypeEnum.Weekly, settings.ReportSettingsBusVoltage);
            var tddCalculator = new Ieee519TddCalculator(tddCriteria, settings.GetCalculator(), settings.ReportSettingsMaxLoadCurr, rec,
                settings.ReportSettingsIncludeFlaggedEvents, settings.ReportSettingsIncludeInterrupts);
            var table = new HarmonicMeasurementResultTable(new VoltageDistortionCriteria(ReportTypeEnum.Weekly), tddCalculator, aggregator,
                (float)settings.ReportSettingsBusVoltage, new QuantityBasedPhaseLogicProvider.PhaseLogic());

            var measurements = intervalsProvider.GetMeasurements().ToList();
            // Grouped by phase number. Groups with number 0 or below are dropped, and the rest
            // come in order 1, 2, 3, so the rows follow the phases.
            foreach (var phase in measurements.GroupBy(m => m.QuantityInfo.PhaseNumber).Where(g => g.Key > 0).OrderBy(g => g.Key))
            {
                foreach (var result in table.GetResults(phase))
                {
                    yield return result;
                }
            }
        }

    }
}
