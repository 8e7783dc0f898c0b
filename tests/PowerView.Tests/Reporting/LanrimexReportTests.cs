/*
 * Fills a 12-interval record with phase and line voltages, fundamental currents, total powers,
 * power factors and temperature, then runs the report generator with a bus voltage and a maximum
 * load current. It searches the exported PDF text for the values derived from them. Add keys
 * channels on type, phase type and phase number and takes each measurement's unit from
 * PQConversion.GetDefaultUnit, so callers give only the values. The report is rendered before the
 * export.
 */
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.IEEE519;
using Elsalix.PowerView.Reporting.LANRIMEX;
using PowerView.Tests.PQ;
using Xunit;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// The LANRIMEX report's measurement tables from a made-up record: the fundamental current peaks at 150 A of a
    /// 200 A load (load factor 75 %), the line voltages stay at 400 V, the temperature alternates 20 and 23 °C.
    /// </summary>
    public class LanrimexReportTests
    {
        /// <summary>
        /// Finds or creates the channel, then adds one 12-value measurement whose values come from
        /// value, called with each interval index 0 to 11.
        /// </summary>
        private static void Add(PQDataSingleRecord rec, QuantityType type, PhaseType phase, int number, IntervalType interval, System.Func<int, float> value)
        {
            var channel = rec.PQRecord.FindChannel(c => c.QuantityInfo.QuantityType == type && c.QuantityInfo.PhaseType == phase && c.QuantityInfo.PhaseNumber == number);
            if (channel == null)
                rec.PQRecord.AddChannel(channel = new PQChannel(new QuantityInfo(type, phase, number)));
            channel.AddMeasurement(new PQMeasurement(interval, PQConversion.GetDefaultUnit(type), Enumerable.Range(0, 12).Select(value).ToArray()));
        }

        [Fact]
        public void MeasurementTablesShowLoadFactorLineVoltagesAndTemperature()
        {
            var rec = PQTestRecords.Create(12, i => 230f, i => 50f);
            Add(rec, QuantityType.Voltage, PhaseType.Phase, 1, IntervalType.RmsAvgAgg, i => 230f);
            for (int p = 1; p <= 3; p++)
            {
                Add(rec, QuantityType.Voltage, PhaseType.Line, p, IntervalType.RmsAvgAgg, i => 400f);
                // Fundamental current is 100 A, except 150 A at interval 5 of phase 1. 150 / 200 A
                // is the asserted 75.00 load factor, and 150.00 is the peak.
                Add(rec, QuantityType.FundCurrent, PhaseType.Phase, p, IntervalType.RmsAvgAgg, i => p == 1 && i == 5 ? 150f : 100f);
            }
            foreach (var type in new[] { QuantityType.ActivePower, QuantityType.ApparentPower, QuantityType.ReactivePower })
                Add(rec, type, PhaseType.Totals, 0, IntervalType.RmsAvgAgg, i => 12000f);
            foreach (var type in new[] { QuantityType.ActivePowerPositive, QuantityType.ReactivePowerInductivePositive, QuantityType.FundamentalApparentPowerPositive,
                QuantityType.VectorPowerFactorCapacitivePositive, QuantityType.VectorPowerFactorInductivePositive })
                Add(rec, type, PhaseType.Totals, 0, IntervalType.RmsAvg, i => type.ToString().StartsWith("Vector") ? 0.9f : 12000f);
            // 20 and 23 °C alternating over 12 intervals average to the asserted 21.50.
            Add(rec, QuantityType.Temperature, PhaseType.Totals, 0, IntervalType.RmsAvg, i => i % 2 == 0 ? 20f : 23f);
            // ReportSettingsMaxLoadCurr of 200 is the divisor in the load factor above.
            var settings = new LanrimexReportSettings(new ShortCircuitCurrentCalculatorWrapper(PhaseType.ThreePhase))
            {
                ReportSettingsBusVoltage = 230,
                ReportSettingsMaxLoadCurr = 200,
                ShortCurrentType = ShortCurrentType.Normal,
                ActualStartTime = rec.PQRecordProperties.ActualStartTime,
                ActualStopTime = rec.PQRecordProperties.ActualStopTime,
            };

            var report = new LanrimexReportGenerator().CreateReportAsync(new SimpleReportRecordProvider(rec), settings).Result;
            report.Render();
            string pdf = ReportTemplateTests.Export(report, "ExportPdf", ".pdf");

            Assert.Contains("75.00", pdf);
            Assert.Contains("150.00", pdf);
            Assert.Contains("400.00", pdf);
            Assert.Contains("21.50", pdf);
            // Power minimum, maximum and average in the unit the row names.
            Assert.Contains("12000.00 | 12000.00 | 12000.00", pdf);
        }
    }
}
