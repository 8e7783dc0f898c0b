using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.GOST;
using Elsalix.PowerView.V3.Common.Mean;
using PowerView.Tests.PQ;
using Stimulsoft.Report;
using Xunit;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// The GOST R 54149 report of a made-up week: voltage deviation within its limits, frequency
    /// 0.5 Hz above nominal in every interval.
    /// </summary>
    public class GostReportTests
    {
        [Fact]
        public void RecordWithoutTheVoltagesOfAllPhasesFailsTheReport()
        {
            // The four-wire record holds the phase 1 voltage only; the voltage table needs a result per phase.
            var rec = PQTestRecords.Create(1008, i => 230f, i => 50f);

            var error = Assert.Throws<AggregateException>(() => new GostReportGenerator(new IgnorableCriteriaProvider())
                .CreateReportAsync(new SimpleReportRecordProvider(rec), new GostReportSettings()).Wait());
            Assert.IsType<InvalidOperationException>(error.InnerException);
        }

        [Fact]
        public void VoltageDeviationPassesAndFrequencyDeviationExceedsItsLimits()
        {
            var rec = PQTestRecords.Create(1008, i => 230f, i => 50.5f);
            // The report needs the three phase voltages of the four-wire record.
            for (int phase = 2; phase <= 3; phase++)
            {
                var u = new PQChannel(new QuantityInfo(QuantityType.Voltage, PhaseType.Phase, phase));
                u.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Volts, Enumerable.Repeat(241.5f, 1008).ToArray()));
                rec.PQRecord.AddChannel(u);
            }

            StiReport report = new GostReportGenerator(new IgnorableCriteriaProvider())
                .CreateReportAsync(new SimpleReportRecordProvider(rec), new GostReportSettings()).Result;

            string Value(string name) => report.Dictionary.Variables[name].ValueObject.ToString();
            // 241.5 V is 5 % above 230 V: within the 10 % limit, no interval outside it.
            Assert.Equal(GostReportGenerator.DoubleToString(5), Value("T1U2DeltaPosPerc"));
            Assert.Equal(GostReportGenerator.DoubleToString(10), Value("T1U2DeltaPosLimit"));
            Assert.Equal(GostReportGenerator.DoubleToString(0), Value("T1U2T2Perc"));
            // 0.5 Hz against the 0.2 Hz (95 %) and 0.4 Hz (100 %) limits: every interval outside.
            Assert.Equal(GostReportGenerator.DoubleToString(0.5), Value("T2FPos95"));
            Assert.Equal(GostReportGenerator.DoubleToString(0.2), Value("T2FPos95Limit"));
            Assert.Equal(GostReportGenerator.DoubleToString(100), Value("T2FT1"));
            // The day's row holds each phase's share of intervals outside the limits.
            report.Render();
            string zero = 0.0.ToString("0.00");
            Assert.Contains($"| {zero} | {zero} | {zero}", ReportTemplateTests.Export(report, "ExportPdf", ".pdf"));
        }

        [Fact]
        public void RecordOfExactlyOneWeekFromMidnightIsOneWeekPiece()
        {
            // Intervals are stamped at their end: the last one, 7 days after the start, closes the week.
            var rec = PQTestRecords.Create(1008, i => 230f, i => 50f);

            var batches = new GroupedBatchIndexProviderFactory(new GroupingFunctionProvider())
                .Get(rec, TimeSpan.FromDays(7), StartDay.Immediately, true, true).GetAllBatchIndexes();

            Assert.Equal(1008, Assert.Single(batches).Count());
        }

        [Fact]
        public void NegativeSequenceUnbalanceOfAV3RecordFillsTheK2URows()
        {
            // As the V3 import gives it: the whole-system negative-sequence unbalance of a PowerPV record, 0.4 %.
            var rec = PQTestRecords.Create(1008, i => 230f, i => 50f, Family.PowerPV);
            for (int phase = 2; phase <= 3; phase++)
                rec.PQRecord.AddChannel(new PQChannel(new QuantityInfo(QuantityType.Voltage, PhaseType.Phase, phase),
                    new PQMeasurement(IntervalType.RmsAvg, Unit.Volts, Enumerable.Repeat(230f, 1008).ToArray())));
            rec.PQRecord.AddChannel(new PQChannel(new QuantityInfo(QuantityType.VoltageUnsymmetryNegative, PhaseType.Totals),
                new PQMeasurement(IntervalType.RmsAvg, Unit.Percent, Enumerable.Repeat(0.4f, 1008).ToArray())));

            StiReport report = new GostReportGenerator(new IgnorableCriteriaProvider())
                .CreateReportAsync(new SimpleReportRecordProvider(rec), new GostReportSettings()).Result;

            report.Render();
            string pdf = ReportTemplateTests.Export(report, "ExportPdf", ".pdf");
            // K2U against its 2 % (95 %) and 4 % (100 %) limits.
            string k2u = GostReportGenerator.DoubleToString(0.4);
            Assert.Contains($"| {k2u} | {GostReportGenerator.DoubleToString(2)} |", pdf);
            Assert.Contains($"| {k2u} | {GostReportGenerator.DoubleToString(4)} |", pdf);
            Assert.Contains("K2U meets the requirements", report.Dictionary.Variables["Conclusion"].ValueObject.ToString());
        }

        [Fact]
        public void TenSecondFrequencyIntervalsAreJudgedOnTheirOwnTimeAxis()
        {
            // As the V3 import gives them: a whole-system frequency of 60 ten-second values per 10-minute interval.
            var rec = PQTestRecords.Create(1008, i => 230f, i => 50f, Family.PowerPV);
            for (int phase = 2; phase <= 3; phase++)
            {
                var u = new PQChannel(new QuantityInfo(QuantityType.Voltage, PhaseType.Phase, phase));
                u.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Volts, Enumerable.Repeat(230f, 1008).ToArray()));
                rec.PQRecord.AddChannel(u);
            }
            var f10s = new PQChannel(new QuantityInfo(QuantityType.Frequency, PhaseType.Totals),
                new PQMeasurement(IntervalType.RmsAvgOn, Unit.Hertz, Enumerable.Repeat(50.5f, 1008 * 60).ToArray()));
            f10s.PQMeasurements[0].SetFlags(new int[1008 * 60]);
            rec.PQRecord.AddChannel(f10s);
            rec.PQRecord.PQVoltageQualityData.Frequency10sIntervals = f10s;

            StiReport report = new GostReportGenerator(new IgnorableCriteriaProvider())
                .CreateReportAsync(new SimpleReportRecordProvider(rec), new GostReportSettings()).Result;

            Assert.Equal(GostReportGenerator.DoubleToString(0.5), report.Dictionary.Variables["T2FPos95"].ValueObject.ToString());
            Assert.Equal(GostReportGenerator.DoubleToString(100), report.Dictionary.Variables["T2FT1"].ValueObject.ToString());
        }
    }
}
