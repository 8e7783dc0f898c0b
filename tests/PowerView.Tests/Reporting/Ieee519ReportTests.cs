using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.IEEE519;
using PowerView.Tests.PQ;
using Stimulsoft.Report;
using Xunit;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// The IEEE 519 report of a made-up week on a 230 V bus: voltage harmonics 2 to 4 at 1 V pass,
    /// the fifth at 13.8 V (6 %) exceeds the 5 % individual limit, and the THD of 20.7 V (9 %) the 8 % limit.
    /// </summary>
    public class Ieee519ReportTests
    {
        [Fact]
        public void FifthVoltageHarmonicAboveItsLimitFailsTheWeekAndIsExported()
        {
            var rec = PQTestRecords.Create(1008, i => 230f, i => 50f);
            rec.PQRecordProperties.ActualSettingsUsed.PhaseType = PhaseType.ThreePhase;
            for (int phase = 1; phase <= 3; phase++)
            {
                for (int h = 2; h <= 5; h++)
                {
                    var harmonic = new PQChannel(new QuantityInfo(QuantityType.VoltageHarmonic, PhaseType.Phase, phase, IntervalType.Undefined, h));
                    harmonic.AddMeasurement(new PQMeasurement(IntervalType.Avg150Cycle, Unit.Volts, Enumerable.Repeat(h == 5 ? 13.8f : 1f, 1008).ToArray()));
                    rec.PQRecord.AddChannel(harmonic);
                }
                var thd = new PQChannel(new QuantityInfo(QuantityType.VoltageTHD, PhaseType.Phase, phase));
                thd.AddMeasurement(new PQMeasurement(IntervalType.THDabsAvg, Unit.Volts, Enumerable.Repeat(20.7f, 1008).ToArray()));
                rec.PQRecord.AddChannel(thd);
            }
            var settings = new IEEE519ReportSettings(new ShortCircuitCurrentCalculatorWrapper(PhaseType.ThreePhase))
            {
                ReportSettingsBusVoltage = 230,
                ReportSettingsMaxLoadCurr = 100,
                IncludeCurrHarmAndThd95 = false,
                IncludeCurrHarmAndTdd99 = false,
            };

            // As Analyzer's report window builds it: the page generator is chosen from the record.
            var pages = ActualIeee519PageFactory.Get(rec, settings);
            StiReport report = new IEEE519ReportGenerator(pages).CreateReportAsync(new SimpleReportRecordProvider(rec), settings).Result;

            Assert.False(pages.Results.First(r => r.QType == QuantityType.VoltageHarmonic).Passed);
            // The week's record is split off with its THD channels, so the THD row is evaluated.
            Assert.False(pages.Results.First(r => r.QType == QuantityType.VoltageTHD).Passed);

            report.Render();
            string pdf = ReportTemplateTests.Export(report, "ExportPdf", ".pdf");
            // The harmonic rows show each phase's 95th percentile in percent of the bus voltage.
            Assert.Contains(IEEE519ReportGenerator.DoubleToString(6), pdf);
            Assert.Contains(IEEE519ReportGenerator.DoubleToString(0.43), pdf);
            Assert.Contains(IEEE519ReportGenerator.DoubleToString(9), pdf);
            // The bus voltage is set off from its line-to-line mark.
            Assert.Contains(Elsalix.PowerView.Presentation.Localization.GetValueWithUnit(230, Unit.Volts) + " L-L", pdf);
        }

        [Fact]
        public void RecordWithoutSystemPhaseTypeIsTakenAsThreePhaseFromItsWiring()
        {
            // The instrument parsers leave the setting's phase type unset; the record is four-wire.
            var rec = PQTestRecords.Create(6, i => 230f, i => 50f);
            var wrapper = new ShortCircuitCurrentCalculatorWrapper(rec);

            var settings = new IEEE519ReportSettings(wrapper)
            {
                ReportSettingsBusVoltage = 400,
                ReportSettingsTrafoCapac = 1000,
                ReportSettingsTrafoImpedance = 5,
                ShortCurrentType = ShortCurrentType.Normal
            };

            // 1000 kVA at 400 V and 5 % impedance: 1,000,000 / (sqrt(3) x 400 x 0.05) = 28,867.5 A.
            Assert.Equal(28867.5, wrapper.GetCalculator(settings).CalculateShortCircuitCurrent(), 1);
        }
    }
}
