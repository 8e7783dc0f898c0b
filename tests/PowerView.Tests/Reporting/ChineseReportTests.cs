using System.Linq;
using System.Reflection;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.PV.Chinese;
using PowerView.Tests.PQ;
using Stimulsoft.Report;
using Xunit;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// The Chinese GB report of a made-up record with its own GB criteria: the 3rd voltage harmonic (limit 4 %) stays
    /// under its limit on phases A and C and is above it half of the time on phase B.
    /// </summary>
    public class ChineseReportTests
    {
        private static void Add(PQDataSingleRecord rec, QuantityType quantity, int phase, int harmonic, IntervalType interval, Unit unit, params float[] values)
        {
            var channel = new PQChannel(new QuantityInfo(quantity, phase == 0 ? PhaseType.Totals : PhaseType.Phase, phase, IntervalType.Undefined, harmonic));
            channel.AddMeasurement(new PQMeasurement(interval, unit, values));
            rec.PQRecord.AddChannel(channel);
        }

        private static PQCriteria Limit(QuantityType quantity, int harmonic, double max)
        {
            return new PQCriteria(new QuantityInfo(quantity, PhaseType.Undefined, 0, IntervalType.Undefined, harmonic, false), UnitInfo.Empty, 0, 0, max, 95);
        }

        /// <summary>The GB report of the made-up record with voltages on the given number of phases, as HTML text.</summary>
        private static string RenderHtml(int phases, PhaseWiring wiring, float[] harmonic3B = null)
        {
            var rec = PQTestRecords.Create(4, i => 230f, i => 50f);
            rec.PQRecordProperties.ActualSettingsUsed.PhaseWiring = wiring;
            for (int phase = 1; phase <= phases; phase++)
            {
                Add(rec, QuantityType.Voltage, phase, 1, IntervalType.Interval10Min, Unit.Volts, 230f, 230f, 230f, 230f);
                Add(rec, QuantityType.Voltage, phase, 3, IntervalType.Interval10Sec, Unit.Percent, phase == 2 ? harmonic3B ?? new[] { 1f, 1f, 5f, 5f } : new[] { 1f, 1f, 1f, 1f });
            }
            Add(rec, QuantityType.FrequencyTotal, 0, 0, IntervalType.RmsAvg, Unit.Hertz, 50.25f, 49.75f, 50f, 50f);
            Add(rec, QuantityType.VoltageDipThroughput, 0, 0, IntervalType.Cumulative, Unit.Percent, 0f, 0f, 0f, 0f);
            foreach (var power in new[] { QuantityType.ActivePowerTotal, QuantityType.ReactivePowerSum, QuantityType.ReactivePowerVector })
                Add(rec, power, 0, 0, IntervalType.RmsAvg, Unit.Watts, 1000f);
            var quality = rec.PQRecord.PQVoltageQualityData;
            quality.PQStandard = PQStandard.STANDARD_GB_T_PQ;
            quality.CriteriaList.AddRange(new[] { Limit(QuantityType.Voltage, 3, 4), Limit(QuantityType.FrequencyTotal, 0, 0.2),
                Limit(QuantityType.FrequencyDeviationPositive, 0, 0.2), Limit(QuantityType.FrequencyDeviationNegative, 0, -0.2),
                Limit(QuantityType.VoltageDipThroughput, 0, 10) });

            var generator = new ChineseReportPreConfig(new ChineseCriteriaResults(rec), new ChineseVarCollection(rec)).Get();

            var report = (StiReport)typeof(ReportGenImpl).GetField("_report", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(generator);
            report.Render();
            return ReportTemplateTests.Export(report, "ExportHtml", ".html");
        }

        [Fact]
        public void HarmonicPassRatesFrequencyLimitAndRecordVariablesAreReported()
        {
            string html = RenderHtml(3, PhaseWiring.FourWire);
            Assert.Contains("Substation 4", html);
            Assert.Contains("U harmonic 3 | A: 4 100 | B: 4 50 | C: 4 100", html);
            // Page 1: each harmonic row's 95 % value comes from the results of that harmonic, not of the fundamental.
            Assert.Contains("U harmonic 3 | A: 1 1 1 1 | B: 5 1 " + System.Math.Sqrt(13).ToString("0.###"), html);
            // Frequency row of page 4: deviations from 50 Hz (max, min, RMS, RMS of the lowest 95 %) and the GB limit.
            Assert.Contains("Frequency deviation (Hz) | A: " + string.Join(" ", new[] { 0.25, -0.25, 0.177, 0.144 }.Select(v => v.ToString("0.###")))
                + " | B: NaN NaN NaN NaN | C: NaN NaN NaN NaN | " + 0.2.ToString("0.###"), html);
        }

        [Fact]
        public void SinglePhaseWiringLeavesPhasesBAndCBlank()
        {
            string html = RenderHtml(1, PhaseWiring.OneWire);
            Assert.Contains("U harmonic 3 | A: 1 1 1 1 | B: NaN NaN NaN NaN | C: NaN NaN NaN NaN", html);
        }

        [Fact]
        public void PhaseBWithoutAValidHarmonicValueIsLeftBlank()
        {
            string html = RenderHtml(3, PhaseWiring.FourWire, new[] { float.NaN, float.NaN, float.NaN, float.NaN });
            Assert.Contains("U harmonic 3 | A: 1 1 1 1 | B: NaN NaN NaN NaN | C: 1 1 1 1 | 4", html);
        }

        [Fact]
        public void CriteriaSavedUnderAnotherStandardGiveWayToTheGbDefaults()
        {
            var rec = PQTestRecords.Create(4, i => 230f, i => 50f);
            rec.PQRecord.PQVoltageQualityData.PQStandard = PQStandard.EN50160;
            rec.PQRecord.PQVoltageQualityData.CriteriaList.Add(Limit(QuantityType.Voltage, 3, 4));

            var criteria = new ChineseCriteriaResults(rec).CriteriaProvider;

            Assert.Equal(PQStandard.STANDARD_GB_T, criteria.Standard);
            Assert.DoesNotContain(criteria.List, c => c.QuantityInfo.QuantityType == QuantityType.Voltage);
            Assert.Contains(criteria.List, c => c.QuantityInfo.QuantityType == QuantityType.Frequency && c.MaxThreshold == 2);
        }
    }
}
