using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.CodigoDeRed;
using Elsalix.PowerView.Reporting.CodigoDeRed.Logic;
using Elsalix.PowerView.Reporting.IEEE519;
using PowerView.Tests.PQ;
using Stimulsoft.Report;
using Xunit;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// The Codigo de Red report of a made-up week on a 13.8 kV bus: L12 and L31 stay at 13.8 kV, L23 sits at
    /// 13.0 kV for the first 30 intervals, below the 5 % band (13.11 - 14.49 kV) but inside the 10 % one.
    /// </summary>
    public class CodigoDeRedReportTests
    {
        [Fact]
        public void LineVoltageBelowTheNormalBandIsCountedPerLine()
        {
            var rec = PQTestRecords.Create(1008, i => 7967f, i => 60f);
            rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage = 13800;
            rec.PQRecordProperties.ActualSettingsUsed.NominalFrequency = 60;
            for (int line = 1; line <= 3; line++)
            {
                var u = new PQChannel(new QuantityInfo(QuantityType.Voltage, PhaseType.Line, line));
                u.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Volts,
                    Enumerable.Range(0, 1008).Select(i => line == 2 && i < 30 ? 13000f : 13800f).ToArray()));
                rec.PQRecord.AddChannel(u);
            }
            // As Analyzer's menu item builds the settings (three-phase short-circuit current); the pages whose
            // quantities the record does not hold are left out, as their pages require them.
            float nominalVoltage = new CodigoDeRedNominalVoltage().GetVoltage(13800f);
            var settings = new CodigoDeRedReportSettings(new ShortCircuitCurrentCalculatorWrapper(PhaseType.ThreePhase), nominalVoltage)
            {
                ShortCurrentType = ShortCurrentType.Normal,
                ActualStartTime = rec.PQRecordProperties.ActualStartTime,
                ActualStopTime = rec.PQRecordProperties.ActualStopTime,
                IncludeFrequencyPage = false,
                IncludeCurrentUnbalancePage = false,
                IncludeVoltageUnbalancePage = false,
                IncludeFlickerPage = false,
                IncludeHarmonicsAndTddPage = false,
            };

            StiReport report = new CodigoDeRedReportGenerator().CreateReportAsync(new SimpleReportRecordProvider(rec), settings).Result;

            Assert.Equal(1008, Convert.ToInt32(report.Dictionary.Variables["VoltageNormal1"].ValueObject));
            Assert.Equal(978, Convert.ToInt32(report.Dictionary.Variables["VoltageNormal2"].ValueObject));
            Assert.Equal(30, Convert.ToInt32(report.Dictionary.Variables["VoltageLeftMid2"].ValueObject));
            Assert.Equal(1008, Convert.ToInt32(report.Dictionary.Variables["Voltage20Min2"].ValueObject));
            // The chart's limit lines are in volts, as its data: the kV criteria's 10 % and 5 % bands.
            var lines = ((Stimulsoft.Report.Chart.StiChart)report.GetComponentByName("VoltageChart")).ConstantLines
                .Cast<Stimulsoft.Report.Chart.StiConstantLines>().Where(x => x.Orientation == Stimulsoft.Report.Chart.StiConstantLines.StiOrientation.Horizontal)
                .Select(x => Math.Round(double.Parse(x.AxisValue), 1)).ToArray();
            Assert.Equal(new[] { 12420.0, 15180.0, 13110.0, 14490.0 }, lines);

            string html = RenderHtml(report);
            Assert.Contains("Intervals within the normal limits, phase 2: 978", html);
            // The requirements table holds each requirement's verdict.
            Assert.Contains("1 | Voltage within the normal limits | Failed", html);
        }

        [Fact]
        public void PowerFactorCurrentUnbalanceAndMaximumCurrentsComeFromTheRecord()
        {
            // Vector power factor below 0.95 in 24 intervals, current unbalance above 15 % in 4.
            var rec = CreateDay();
            Action<QuantityType, PhaseType, int, IntervalType, Unit, Func<int, float>> add = (q, p, k, it, u, f) =>
            {
                var c = new PQChannel(new QuantityInfo(q, p, k));
                c.AddMeasurement(new PQMeasurement(it, u, Enumerable.Range(0, DayIntervals).Select(f).ToArray()));
                rec.PQRecord.AddChannel(c);
            };
            for (int line = 1; line <= 3; line++)
            {
                add(QuantityType.Voltage, PhaseType.Line, line, IntervalType.RmsAvg, Unit.Volts, i => 13800f);
                add(QuantityType.Current, PhaseType.Phase, line, IntervalType.Pct95, Unit.Amps, i => i == 100 ? 250f : 180f);
            }
            add(QuantityType.VectorPowerFactorInductivePositive, PhaseType.Totals, 0, IntervalType.RmsAvg, Unit.None, i => i % 12 == 0 ? 0.91f : 0.96f);
            add(QuantityType.VectorPowerFactorCapacitivePositive, PhaseType.Totals, 0, IntervalType.RmsAvg, Unit.None, i => 0f);
            add(QuantityType.NegativeSequenceCurrentRatio, PhaseType.Totals, 0, IntervalType.RmsAvg, Unit.Percent, i => i >= 60 && i < 64 ? 16.5f : 9f);
            var settings = CreateAllPagesSettings(rec);
            settings.IncludeFrequencyPage = settings.IncludeVoltageUnbalancePage = settings.IncludeFlickerPage = settings.IncludeHarmonicsAndTddPage = false;

            string html = RenderHtml(new CodigoDeRedReportGenerator().CreateReportAsync(new SimpleReportRecordProvider(rec), settings).Result);

            Assert.Contains("0.91 – 0.96", html);
            Assert.Contains("6 | Power factor | Failed", html);
            Assert.Contains("9.00 – 16.50 %", html);
            Assert.Contains("7 | Current unbalance | Failed", html);
            Assert.Contains("1 | 03/04/2024 08:25:00 | 250.00 A | L1", html);
        }

        [Fact]
        public void HarmonicsAndTddPageReadsTheRecordsCurrentHarmonics()
        {
            // The fifth current harmonic is 10 A (5 % of the 200 A load) on each phase.
            var rec = CreateDay();
            for (int phase = 1; phase <= 3; phase++)
            {
                for (int h = 2; h <= 5; h++)
                {
                    var harmonic = new PQChannel(new QuantityInfo(QuantityType.CurrentHarmonic, PhaseType.Phase, phase, IntervalType.Undefined, h));
                    harmonic.AddMeasurement(new PQMeasurement(IntervalType.HarmAvg, Unit.Amps, Enumerable.Repeat(h == 5 ? 10f : 1f, DayIntervals).ToArray()));
                    harmonic.AddMeasurement(new PQMeasurement(IntervalType.HarmMax, Unit.Amps, Enumerable.Repeat(h == 5 ? 10f : 0f, DayIntervals).ToArray()));
                    rec.PQRecord.AddChannel(harmonic);
                }
            }
            var settings = CreateAllPagesSettings(rec);
            settings.ReportSettingsMaxLoadCurr = 200;
            settings.IncludeVoltagePage = settings.IncludeFrequencyPage = settings.IncludePowerFactorPage = false;
            settings.IncludeCurrentUnbalancePage = settings.IncludeVoltageUnbalancePage = settings.IncludeFlickerPage = false;

            string html = RenderHtml(new CodigoDeRedReportGenerator().CreateReportAsync(new SimpleReportRecordProvider(rec), settings).Result);

            // TDD: the harmonic maxima over the 10-minute intervals, 10 A of 200 A.
            Assert.Contains("TDD | 5.00 | 5.00 | Failed", html);
            Assert.Contains("5 | 4.00 | 5.00 | Failed", html);
            Assert.Contains("9 | Current harmonic distortion (TDD) | Failed", html);
        }

        [Fact]
        public void TwentyMinuteStaysBelowTheNormalBandAreCountedOnEachSideOfAGap()
        {
            // All lines at 13.0 kV for intervals 10-14 and 16-20: two stays of five intervals, the twenty-minute run.
            var rec = CreateDay();
            for (int line = 1; line <= 3; line++)
            {
                var u = new PQChannel(new QuantityInfo(QuantityType.Voltage, PhaseType.Line, line));
                u.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Volts,
                    Enumerable.Range(0, DayIntervals).Select(i => i >= 10 && i <= 20 && i != 15 ? 13000f : 13800f).ToArray()));
                rec.PQRecord.AddChannel(u);
            }
            var settings = CreateAllPagesSettings(rec);
            settings.IncludeFrequencyPage = settings.IncludePowerFactorPage = settings.IncludeCurrentUnbalancePage = false;
            settings.IncludeVoltageUnbalancePage = settings.IncludeFlickerPage = settings.IncludeHarmonicsAndTddPage = false;

            StiReport report = new CodigoDeRedReportGenerator().CreateReportAsync(new SimpleReportRecordProvider(rec), settings).Result;

            Assert.Equal(2, Convert.ToInt32(report.Dictionary.Variables["VoltageLeftMidCount"].ValueObject));
        }

        private const int DayIntervals = 288;

        /// <summary>A three-phase 13.8 kV day of 5-minute intervals.</summary>
        private static PQDataSingleRecord CreateDay()
        {
            var rec = PQTestRecords.Create(DayIntervals, i => 7967f, i => 60f);
            rec.PQTimeAxis = new PQTimeAxis { ActualDateTime = Enumerable.Range(1, DayIntervals).Select(i => PQTestRecords.Start.AddMinutes(5 * i)).ToArray() };
            rec.PQRecordProperties.ActualStopTime = PQTestRecords.Start.AddDays(1);
            rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration = 300;
            rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage = 13800;
            rec.PQRecordProperties.ActualSettingsUsed.PhaseType = PhaseType.ThreePhase;
            return rec;
        }

        /// <summary>Settings as Analyzer's menu item builds them, with the contracted demand that includes every page.</summary>
        private static CodigoDeRedReportSettings CreateAllPagesSettings(PQDataSingleRecord rec)
        {
            return new CodigoDeRedReportSettings(new ShortCircuitCurrentCalculatorWrapper(PhaseType.ThreePhase), 13800f)
            {
                ContractedDemand = CodigoDeRedReportSettings.ContractedDemandEnum.GreatherThanOneMwAndHighVoltage,
                ActualStartTime = rec.PQRecordProperties.ActualStartTime,
                ActualStopTime = rec.PQRecordProperties.ActualStopTime,
            };
        }

        private static string RenderHtml(StiReport report)
        {
            report.Render();
            string path = Path.Combine(Path.GetTempPath(), "cdr-test-" + Guid.NewGuid() + ".html");
            try
            {
                typeof(StiReport).Assembly.GetType("Stimulsoft.Report.Export.StiExporter")
                    .GetMethod("ExportHtml", BindingFlags.Static | BindingFlags.Public)
                    .Invoke(null, new object[] { report, path });
                return System.Net.WebUtility.HtmlDecode(File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void RecordWithoutShortTermCurrentSeriesGivesNoShortCurrentFigures()
        {
            // Interval records carry the currents' interval values only, no 150-cycle or single-cycle series.
            var rec = PQTestRecords.Create(6, i => 230f, i => 60f);
            var current = new PQChannel(new QuantityInfo(QuantityType.Current, PhaseType.Phase, 1));
            current.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Amps, Enumerable.Repeat(100f, 6).ToArray()));
            rec.PQRecord.AddChannel(current);
            var figures = new Elsalix.PowerView.Reporting.Common.Logic.ShortCurrentReportSettings(rec);

            Assert.Equal(0, figures.GetMaxRecordCurrent());
            Assert.Equal(0, figures.GetMaxLoadCurrent());

            current.AddMeasurement(new PQMeasurement(IntervalType.Avg150Cycle, Unit.Amps, new[] { 90f, 120f, 95f, 100f, 100f, 100f }));
            Assert.Equal(120, figures.GetMaxRecordCurrent());
        }

        [Fact]
        public void SettingsGridShowsTheTextsOfItsPropertyNames()
        {
            var property = System.ComponentModel.TypeDescriptor.GetProperties(typeof(CodigoDeRedReportSettings))["IncludeGeneralPage"];

            Assert.Equal("Include the general page", property.DisplayName);
        }
    }
}
