using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Ralrarel;
using Elsalix.PowerView.Reporting.Ralrarel.Characteristics;
using PowerView.Tests.PQ;
using Stimulsoft.Report;
using Xunit;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// The Ralrarel report of four made-up 10-minute intervals of a generating plant (230 V, Pmax
    /// 150 kW, characteristic JN3: Qem = 0.1875 Pem, tolerance 15 kvar) whose totals channels carry
    /// the generated active and reactive power as the V3 parser names them.
    /// </summary>
    public class RalrarelReportTests
    {
        [Fact]
        public void GeneratedPowerChannelsGiveTheFittingOperatingPoints()
        {
            var rec = PQTestRecords.Create(4, i => 230f, i => 50f);
            rec.PQRecord.PQChannels.First(c => c.QuantityInfo.QuantityType == QuantityType.Voltage)
               .AddMeasurement(new PQMeasurement(IntervalType.Avg3s, Unit.Volts, new[] { 230f, 230f, 230f, 230f }));
            // 20 kW (class A) and 120 kW (class B) fit; 50 kW with 30 kvar inductive does not; 100 kW fits
            // but repeats class B, so it fills a spare row.
            Add(rec, QuantityType.ActivePowerNegative, Unit.Watts, 20000f, 120000f, 50000f, 100000f);
            Add(rec, QuantityType.ReactivePowerInductiveNegative, Unit.VoltAmpsReactive, 0f, 0f, 30000f, 0f);
            Add(rec, QuantityType.ReactivePowerCapacitiveNegative, Unit.VoltAmpsReactive, 3750f, 22500f, 0f, 20000f);
            // Consumed power must not be read for the generated direction.
            Add(rec, QuantityType.ActivePowerPositive, Unit.Watts, 1f, 1f, 1f, 1f);

            string pdf = RenderPdf(rec);
            // Pem | Uref | Uem | Qem | Qmer | Qmer - Qem | fit, in kW and kvar: the two distinct fitting
            // points first, then the spare rows (100 kW, then default rows); 50 kW does not fit.
            Assert.Matches(@"20\.00 \| 230\.00 \| 230\.00 \| 3\.75 \| 3\.75 \| 0\.00 \| [\s\S]*"
                           + @"120\.00 \| 230\.00 \| 230\.00 \| 22\.50 \| 22\.50 \| 0\.00 \| [\s\S]*"
                           + @"100\.00 \| 230\.00 \| 230\.00 \| 18\.75 \| 20\.00 \| 1\.25 \| ", pdf);
            Assert.DoesNotContain("50.00 | 230.00", pdf);
            Assert.Contains("Note: not all requirements are met.", pdf);
            // The columns' headings; no contact given leaves no empty separators.
            Assert.Contains("P (kW) | U (V) | U (V) | Q (kvar) | Q (kvar) | QMER/QEM | Corresponds", pdf);
            Assert.DoesNotMatch(@"\|\s*\|", pdf);
        }

        [Fact]
        public void SixDistinctOperatingPointsLeaveOutTheNote()
        {
            // Classes A and B of power (20 and 120 kW of 150 kW), each at voltage classes A, B and C (Uem 221.4, 230
            // and 238.6 V against 230 V), every point at its JN3 reactive power.
            var rec = PQTestRecords.Create(6, i => 230f, i => 50f);
            rec.PQRecord.PQChannels.First(c => c.QuantityInfo.QuantityType == QuantityType.Voltage)
               .AddMeasurement(new PQMeasurement(IntervalType.Avg3s, Unit.Volts, new[] { 221.4f, 230f, 238.6f, 221.4f, 230f, 238.6f }));
            Add(rec, QuantityType.ActivePowerNegative, Unit.Watts, 20000f, 20000f, 20000f, 120000f, 120000f, 120000f);
            Add(rec, QuantityType.ReactivePowerInductiveNegative, Unit.VoltAmpsReactive, 0f, 0f, 38315f, 0f, 0f, 19565f);
            Add(rec, QuantityType.ReactivePowerCapacitiveNegative, Unit.VoltAmpsReactive, 45815f, 3750f, 0f, 64565f, 22500f, 0f);

            string pdf = RenderPdf(rec);
            Assert.Equal(6, System.Text.RegularExpressions.Regex.Matches(pdf, @"\| Passed").Count);
            Assert.DoesNotContain("Note:", pdf);
        }

        [Fact]
        public void PowerChartsInWattsAreNormalisedToPmaxInKilowatts()
        {
            var rec = PQTestRecords.Create(4, i => 230f, i => 50f);
            rec.PQRecord.PQChannels.First(c => c.QuantityInfo.QuantityType == QuantityType.Voltage)
               .AddMeasurement(new PQMeasurement(IntervalType.Avg3s, Unit.Volts, new[] { 230f, 230f, 230f, 230f }));
            Add(rec, QuantityType.ActivePowerNegative, Unit.Watts, 75000f, 75000f, 75000f, 75000f);
            Add(rec, QuantityType.ReactivePowerInductiveNegative, Unit.VoltAmpsReactive, 0f, 0f, 0f, 0f);
            Add(rec, QuantityType.ReactivePowerCapacitiveNegative, Unit.VoltAmpsReactive, 30000f, 30000f, 30000f, 30000f);
            // A second capacitive channel holding only its maxima, 60 kvar, is left out of the chart.
            var maxOnly = new PQChannel(new QuantityInfo(QuantityType.ReactivePowerCapacitiveNegative, PhaseType.Totals, 0));
            maxOnly.AddMeasurement(new PQMeasurement(IntervalType.RmsMax, Unit.VoltAmpsReactive, new[] { 60000f, 60000f, 60000f, 60000f }));
            rec.PQRecord.AddChannel(maxOnly);

            StiReport report = CreateReport(rec);
            // 75 kW and 30 kvar of the Pmax of 150 kW; the reactive axis spans 0 to 0.2 with a 5 % margin.
            double YMax(string chart) => ((Stimulsoft.Report.Chart.StiAxisArea)((Stimulsoft.Report.Chart.StiChart)report.GetComponentByName(chart)).Area).YAxis.Range.Maximum;
            Assert.Equal(0.5, YMax("Chart4"), 3);
            Assert.Equal(0.21, YMax("Chart3"), 3);
        }

        /// <summary>The report with the JN3 characteristic at 230 V, rendered and exported as PDF text.</summary>
        private static string RenderPdf(PQDataSingleRecord rec)
        {
            StiReport report = CreateReport(rec);
            report.Render();
            return ReportTemplateTests.Export(report, "ExportPdf", ".pdf");
        }

        private static StiReport CreateReport(PQDataSingleRecord rec)
        {
            var settings = new RalrarelReportSettings(230f, new ReactivePowerCharacteristicsProvider())
            {
                ActualStartTime = rec.PQRecordProperties.ActualStartTime,
                ActualStopTime = rec.PQRecordProperties.ActualStopTime,
                ReactivePowerCharacteristics = ReactivePowerCharacteristics.JN3,
            };

            return new RalrarelReportGenerator().CreateReportAsync(new SimpleReportRecordProvider(rec), settings).Result;
        }

        private static void Add(PQDataSingleRecord rec, QuantityType qType, Unit unit, params float[] values)
        {
            var channel = new PQChannel(new QuantityInfo(qType, PhaseType.Totals, 0));
            channel.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, unit, values));
            rec.PQRecord.AddChannel(channel);
        }
    }
}
