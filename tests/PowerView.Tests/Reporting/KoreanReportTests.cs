/*
 * Builds a three-phase day of phase currents and power factors in Record, adds harmonic, power or
 * THD channels per test, and checks the variables of the Korean and V2 reports and, in one test,
 * the exported HTML. Record is internal so the report window test can reuse the same data. Add
 * keys channels on quantity, phase number and harmonic number, so each harmonic of each phase gets
 * its own channel. A second call for the same key adds another measurement, such as the maximum
 * beside the average, to that channel.
 */
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Korean.Korean;
using Elsalix.PowerView.Reporting.Korean.KoreanV2;
using PowerView.Tests.PQ;
using Stimulsoft.Report;
using Xunit;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// The Korean reports of a made-up day: phase currents 100, 100 and 70 A (unbalance 33.33 %,
    /// above the 30 % limit), power factor 95 % (at least 90 % required).
    /// </summary>
    public class KoreanReportTests
    {
        /// <summary>
        /// The lookup ignores PhaseType and interval, so phaseType is only used when a new channel
        /// is made. The value is repeated over all 144 intervals.
        /// </summary>
        private static void Add(PQDataSingleRecord rec, QuantityType quantity, PhaseType phaseType, int phase, int harmonic, IntervalType interval, Unit unit, float value)
        {
            var channel = rec.PQRecord.PQChannels.FirstOrDefault(c => c.QuantityInfo.QuantityType == quantity && c.QuantityInfo.PhaseNumber == phase && c.QuantityInfo.HarmonicNumber == harmonic);
            if (channel == null)
            {
                channel = new PQChannel(new QuantityInfo(quantity, phaseType, phase, IntervalType.Undefined, harmonic));
                rec.PQRecord.AddChannel(channel);
            }
            channel.AddMeasurement(new PQMeasurement(interval, unit, Enumerable.Repeat(value, 144).ToArray()));
        }

        internal static PQDataSingleRecord Record()
        {
            // 144 intervals with 230 V and 50 Hz in each.
            var rec = PQTestRecords.Create(144, i => 230f, i => 50f);
            // Marks the record's settings as three-phase, to match the three phase current
            // channels added next.
            rec.PQRecordProperties.ActualSettingsUsed.PhaseType = PhaseType.ThreePhase;
            for (int phase = 1; phase <= 3; phase++)
            {
                // Phases 1 and 2 at 100 A and phase 3 at 70 A. The asserted 33.33 % equals the 30
                // A spread over their 90 A mean.
                Add(rec, QuantityType.Current, PhaseType.Phase, phase, 0, IntervalType.RmsAvg, Unit.Amps, phase == 3 ? 70f : 100f);
            }
            // Inductive power factor 0.95 and capacitive 0 give the asserted 95 %.
            Add(rec, QuantityType.PowerFactorInductivePositive, PhaseType.Totals, 0, 0, IntervalType.RmsAvg, Unit.None, 0.95f);
            Add(rec, QuantityType.PowerFactorCapacitivePositive, PhaseType.Totals, 0, 0, IntervalType.RmsAvg, Unit.None, 0f);
            return rec;
        }

        private static string Text(StiReport report, string name) => report.Dictionary.Variables[name].ValueObject.ToString();

        [Fact]
        public void CurrentUnbalanceAboveItsLimitIsPrecautionaryAndPowerFactorAppropriate()
        {
            // The transformer capacity is the only setting this test gives.
            StiReport report = new KoreanReportGenerator()
                .CreateReportAsync(new SimpleReportRecordProvider(Record()), new KoreanReportSettings { TransformerCapacity = 500 }).Result;

            // The expected numbers are formatted with ToString("0.00") in the current culture, so
            // the decimal separator matches the report's.
            Assert.Contains(33.33.ToString("0.00"), Text(report, "Pt1PhCurrUnbal"));
            Assert.Contains("Precautionary", Text(report, "Pt1PhCurrUnbal"));
            Assert.Contains(95.ToString("0.00"), Text(report, "Pt2PF"));
            Assert.Contains("Appropriate", Text(report, "Pt2PF"));
        }

        [Fact]
        public void V2TotalDemandDistortionOfTheCurrentHarmonicsIsWithinItsLimit()
        {
            var rec = Record();
            // Harmonics 2 to 4 at 0.6 A and the 5th at 2.5 A (10-minute maxima) on a 100 A load:
            // TDD = sqrt(3 x 0.6² + 2.5²) / 100 A = 2.71 %, under the 5 % limit.
            for (int phase = 1; phase <= 3; phase++)
            {
                for (int h = 2; h <= 5; h++)
                {
                    // The averages of 0.5 and 2 A would give sqrt(3 × 0.25 + 4) / 100 = 2.18 %, so
                    // asserting 2.71 % shows the report reads the HarmMax measurements.
                    Add(rec, QuantityType.CurrentHarmonic, PhaseType.Phase, phase, h, IntervalType.HarmAvg, Unit.Amps, h == 5 ? 2f : 0.5f);
                    Add(rec, QuantityType.CurrentHarmonic, PhaseType.Phase, phase, h, IntervalType.HarmMax, Unit.Amps, h == 5 ? 2.5f : 0.6f);
                }
            }

            // TransformerLoadCurr of 100 is the 100 A divisor in the TDD above.
            StiReport report = new KoreanV2ReportGenerator()
                .CreateReportAsync(new SimpleReportRecordProvider(rec), new KoreanV2ReportSettings { TransformerLoadCurr = 100, TransformerCapacity = 500 }).Result;

            Assert.Contains(2.71.ToString("0.00") + " %", Text(report, "Pt4Tdd"));
            Assert.Contains("Appropriate", Text(report, "Pt4Tdd"));
        }

        [Fact]
        public void V2PeakActivePowerKeptInWattsIsPrintedInKilowatts()
        {
            // The total active power is stored in watts, with a peak of 120 kW.
            var rec = Record();
            // 120000 W stored in watts should print as 120.00 once divided by 1000.
            Add(rec, QuantityType.ActivePowerPositive, PhaseType.Totals, 0, 0, IntervalType.RmsAvg, Unit.Watts, 120000f);

            StiReport report = new KoreanV2ReportGenerator()
                .CreateReportAsync(new SimpleReportRecordProvider(rec), new KoreanV2ReportSettings { TransformerCapacity = 500 }).Result;

            // The trailing space keeps the number apart from the unit that follows it.
            Assert.Contains("Maximum power: " + 120.ToString("0.00") + " ", Text(report, "Pt3MaxPow"));
        }

        [Fact]
        public void V2CurrentThdIsReadAtTheInstrumentsAggregate()
        {
            // The V3 import gives the currents' THD in percent as THDpercV3Avg (the instrument's aggregate).
            var rec = Record();
            // THD of 5, 6 and 7 % for phases 1 to 3 (4 + phase), as THDpercV3Avg measurements.
            for (int phase = 1; phase <= 3; phase++)
                Add(rec, QuantityType.CurrentTHD, PhaseType.Phase, phase, 0, IntervalType.THDpercV3Avg, Unit.Percent, 4f + phase);

            StiReport report = new KoreanV2ReportGenerator()
                .CreateReportAsync(new SimpleReportRecordProvider(rec), new KoreanV2ReportSettings { TransformerCapacity = 500 }).Result;

            // Rendering comes before the HTML export; the pattern accepts 5, 5.0 or 5.00 for each
            // phase.
            report.Render();
            string html = ReportTemplateTests.Export(report, "ExportHtml", ".html");
            Assert.Matches(@"Current THD \(%\): 5(\.0+)? \| 6(\.0+)? \| 7(\.0+)?", html);
            // The transformer capacity is printed with its unit.
            Assert.Contains("(" + Elsalix.PowerView.Presentation.Localization.GetUnit(Unit.VoltAmps, UnitPrefix.Kilo) + "): ", html);
        }

        [Fact]
        public void V2SettingsGridShowsTheTransformerPropertyNames()
        {
            // TypeDescriptor returns the DisplayName a property grid would show for each settings
            // property.
            var properties = System.ComponentModel.TypeDescriptor.GetProperties(typeof(KoreanV2ReportSettings));

            Assert.Equal("Impedance (%)", properties["TransformerImpedance"].DisplayName);
        }
    }
}
