using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.EN50160;
using PowerView.Tests.PQ;
using Stimulsoft.Report;
using Xunit;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// The EN 50160 report of a made-up week: voltage within its limits, frequency above them.
    /// </summary>
    public class En50160ReportTests
    {
        private static void AddPower(PQDataSingleRecord rec, QuantityType quantity, Unit unit, float value)
        {
            var channel = new PQChannel(new QuantityInfo(quantity, PhaseType.Phase, 1));
            channel.AddMeasurement(new PQMeasurement(IntervalType.Interval30Min, unit, Enumerable.Repeat(value, 144).ToArray()));
            rec.PQRecord.AddChannel(channel);
        }

        [Fact]
        public void RecordWithoutPowerChannelsIsReportedWithoutTanPhi()
        {
            var rec = PQTestRecords.Create(144, i => 230f, i => 50f);

            StiReport report = new En50160ReportGenerator(new IgnorableCriteriaProvider())
                .CreateReportAsync(new SimpleReportRecordProvider(rec), new EN50160ReportSettings()).Result;

            Assert.Contains("Passed", report.Dictionary.Variables["EN50160Compliance_Voltage"].ValueObject.ToString());
            Assert.DoesNotContain(rec.PQRecord.PQChannels, c => c.QuantityInfo.QuantityType == QuantityType.Tangens);
        }

        [Fact]
        public void ReportShowsVoltagePassedAndFrequencyFailedAndExportsThem()
        {
            var rec = PQTestRecords.Create(144, i => 228f + (i % 5), i => 52.5f);
            // The tan phi page reads phase 1's 30-minute active and inductive reactive power.
            AddPower(rec, QuantityType.ActivePowerPositive, Unit.Watts, 1000f);
            AddPower(rec, QuantityType.ReactivePowerInductivePositive, Unit.VoltAmpsReactive, 400f);
            var generator = new En50160ReportGenerator(new IgnorableCriteriaProvider());

            StiReport report = generator.CreateReportAsync(new SimpleReportRecordProvider(rec), new EN50160ReportSettings()).Result;

            string voltage = report.Dictionary.Variables["EN50160Compliance_Voltage"].ValueObject.ToString();
            string frequency = report.Dictionary.Variables["EN50160Compliance_Frequency"].ValueObject.ToString();
            Assert.Contains("Passed", voltage, StringComparison.OrdinalIgnoreCase);
            Assert.Contains("Failed", frequency, StringComparison.OrdinalIgnoreCase);

            report.Render();
            string pdf = ReportTemplateTests.Export(report, "ExportPdf", ".pdf");
            // The exported text shows the coloured status without its markup.
            Assert.Contains("Compliance, supply voltage: " + Regex.Replace(voltage, "<[^>]*>", ""), pdf);
            Assert.Contains("Compliance, power frequency: " + Regex.Replace(frequency, "<[^>]*>", ""), pdf);
        }
    }
}
