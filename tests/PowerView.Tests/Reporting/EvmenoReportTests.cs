using System;
using System.Globalization;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Evmeno;
using Elsalix.PowerView.Reporting.Evmeno.Page3;
using Elsalix.PowerView.Reporting.Evmeno.Page9;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Trimming;
using Elsalix.PowerView.V3.Common.Mean;
using PowerView.Tests.PQ;
using Stimulsoft.Report;
using Xunit;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// The Evmeno report and the averaging of the Evmeno command, on a made-up day of 5-minute intervals on a
    /// 230 V three-phase supply: phase 1 sits at 245 V (+6.52 %) for the first six intervals (two whole
    /// 15-minute intervals), phase 2 at 257.6 V (+12 %) for intervals 12-14, the rest at 230 V; 3 Wh of active
    /// energy per interval (2 Wh of apparent energy); 10 s frequency at 50 Hz and a frequency deviation of 0.6 Hz.
    /// </summary>
    public class EvmenoReportTests
    {
        private const int Intervals = 288;

        private static PQDataSingleRecord CreateRecord()
        {
            var rec = PQTestRecords.Create(Intervals, i => 230f, i => 50f, Family.PowerQualityPlus);
            var props = rec.PQRecordProperties;
            props.ActualSettingsUsed.IntervalDuration = 300;
            props.ActualSettingsUsed.PowerMasterClampData.Add(new PowerMasterClampData());
            props.ActualSettingsUsed.PowerMasterClampData.Add(new PowerMasterClampData());
            props.ActualStopTime = PQTestRecords.Start.AddMinutes(5 * Intervals);
            rec.PQTimeAxis = new PQTimeAxis { ActualDateTime = Enumerable.Range(1, Intervals).Select(i => PQTestRecords.Start.AddMinutes(5 * i)).ToArray() };
            rec.PQRecord.RemoveChannel(rec.PQRecord.GetChannels(c => c.QuantityInfo.QuantityType == QuantityType.Voltage).First());
            for (int phase = 1; phase <= 3; phase++)
            {
                int p = phase;
                var u = new PQChannel(new QuantityInfo(QuantityType.Voltage, PhaseType.Phase, p));
                u.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Volts, Enumerable.Range(0, Intervals)
                    .Select(i => p == 1 && i < 6 ? 245f : p == 2 && i >= 12 && i < 15 ? 257.6f : 230f).ToArray()));
                rec.PQRecord.AddChannel(u);
                var ep = new PQChannel(new QuantityInfo(QuantityType.ActivePower, PhaseType.Phase, p));
                ep.AddMeasurement(new PQMeasurement(IntervalType.Interval15Min, Unit.WattHours, Enumerable.Repeat(3f, Intervals).ToArray()));
                rec.PQRecord.AddChannel(ep);
            }
            var f10 = new PQChannel(new QuantityInfo(QuantityType.Frequency10sDetailed, PhaseType.Totals, 0));
            f10.AddMeasurement(new PQMeasurement(IntervalType.Interval1Min, Unit.Hertz, Enumerable.Repeat(50f, Intervals * 30).ToArray()));
            rec.PQRecord.PQVoltageQualityData.Frequency10sIntervals = f10;
            var deviation = new PQChannel(new QuantityInfo(QuantityType.Frequency_deviation, PhaseType.Neutral, 0));
            deviation.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Hertz, Enumerable.Repeat(0.6f, Intervals).ToArray()));
            rec.PQRecord.AddChannel(deviation);
            var bins = new PQChannel(new QuantityInfo(QuantityType.Apparent_RMS_Energy_Bins, PhaseType.Totals, 0));
            bins.AddMeasurement(new PQMeasurement(IntervalType.Normal, Unit.WattHours, Enumerable.Repeat(2f, Intervals).ToArray()));
            rec.PQRecord.AddChannel(bins);
            return rec;
        }

        private static StiReport CreateVoltageReport(OperatingCondition condition)
        {
            var rec = CreateRecord();
            var criteria = EvmenoReportGenerator.GetDefaultCriteria(rec);
            criteria.IncludeFreq15Min = criteria.IncludeFreq1Min = criteria.IncludeFDaily = false;
            criteria.IncludeFlickerSeverity = criteria.IncludeHarmonics = criteria.IncludeInterrupts = false;
            criteria.UnitCompensation = 0.5f;
            criteria.OperatingCondition = condition;
            return new EvmenoReportGenerator().CreateReport(rec, criteria);
        }

        /// <summary>
        /// The Evmeno averaging of the record's node, as the menu command runs it before the report.
        /// </summary>
        private static void Average(PQDataSingleRecord rec)
        {
            var data = new PQData();
            data.PQDataRecords.Add(rec);
            var model = new PresentationModel(data, false);
            var meanLogic = new MeanMeasurementProcessorFactory().Get(new Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean.EvmenoFilter(), new EvmenoNumOfRecToAvgProvider(300));
            meanLogic.ProcessData(TimeSpan.FromMinutes(1), model.FindNodeByActualData(rec));
        }

        private static string Text(StiReport report, string variable)
        {
            return report.Dictionary.Variables[variable].ValueObject.ToString();
        }

        [Fact]
        public void UrbanVoltageOutsideFivePercentFailsAndEachFaultyQuarterHourIsCompensated()
        {
            StiReport report = CreateVoltageReport(OperatingCondition.Urban);

            Assert.StartsWith("± 5.00 % ", Text(report, "MaxNegPosDifference"));
            Assert.Equal(false, report.Dictionary.Variables["Status"].ValueObject);
            // Three faulty quarter hours of 9 Wh at 0.5 per energy unit: factor 1 twice (+6.52 %), 2 + 12 - 7.5 once.
            Assert.StartsWith(38.25f.ToString("n2", CultureInfo.CurrentCulture), Text(report, "Comp_Usd_Page1"));

            report.Render();
            string pdf = ReportTemplateTests.Export(report, "ExportPdf", ".pdf");
            Assert.Contains("Compensation (USD): " + 38.25f.ToString("n2", CultureInfo.CurrentCulture) + " USD", pdf);
            Assert.Contains("Instrument: MI 2892", pdf);
            Assert.DoesNotContain("Frequency 15 min", pdf);
            // The faulty quarter hours, one row each, numbered in time order.
            Assert.Contains("P 3, ", pdf);
            Assert.DoesNotContain("P 4, ", pdf);
        }

        [Fact]
        public void TenMinuteIntervalsMakeEachOutOfLimitIntervalAFaultyInterval()
        {
            var rec = CreateRecord();
            rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration = 600;
            rec.PQRecordProperties.ActualStopTime = PQTestRecords.Start.AddMinutes(10 * Intervals);
            rec.PQTimeAxis = new PQTimeAxis { ActualDateTime = Enumerable.Range(1, Intervals).Select(i => PQTestRecords.Start.AddMinutes(10 * i)).ToArray() };
            var criteria = EvmenoReportGenerator.GetDefaultCriteria(rec);
            criteria.IncludeFreq15Min = criteria.IncludeFreq1Min = criteria.IncludeFDaily = false;
            criteria.IncludeFlickerSeverity = criteria.IncludeHarmonics = criteria.IncludeInterrupts = false;
            criteria.UnitCompensation = 0.5f;
            criteria.OperatingCondition = OperatingCondition.Urban;

            StiReport report = new EvmenoReportGenerator().CreateReport(rec, criteria);

            // Nine faulty intervals of 3 Wh at 0.5 per energy unit: factor 1 six times (+6.52 %), 2 + 12 - 7.5 three times.
            Assert.StartsWith(38.25f.ToString("n2", CultureInfo.CurrentCulture), Text(report, "Comp_Usd_Page1"));
        }

        [Fact]
        public void OneMinuteIntervalsGiveTheFaultyQuarterHourTheTimeOfItsLastInterval()
        {
            var rec = CreateRecord();
            rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration = 60;
            rec.PQRecordProperties.ActualStopTime = PQTestRecords.Start.AddMinutes(Intervals);
            rec.PQTimeAxis = new PQTimeAxis { ActualDateTime = Enumerable.Range(1, Intervals).Select(i => PQTestRecords.Start.AddMinutes(i)).ToArray() };
            // Phase 1 at 245 V for the whole first quarter hour, its fifteen 1-minute intervals.
            var u1 = rec.PQRecord.GetChannels(c => c.QuantityInfo.QuantityType == QuantityType.Voltage && c.QuantityInfo.PhaseNumber == 1).First().PQMeasurements[0].AsArray;
            for (int i = 0; i < 15; i++)
                u1[i] = 245f;
            var criteria = EvmenoReportGenerator.GetDefaultCriteria(rec);
            criteria.IncludeFreq15Min = criteria.IncludeFreq1Min = criteria.IncludeFDaily = false;
            criteria.IncludeFlickerSeverity = criteria.IncludeHarmonics = criteria.IncludeInterrupts = false;

            StiReport report = new EvmenoReportGenerator().CreateReport(rec, criteria);

            report.Render();
            string pdf = ReportTemplateTests.Export(report, "ExportPdf", ".pdf");
            Assert.Contains("P 1, time " + PQTestRecords.Start.AddMinutes(15) + ",", pdf);
        }

        [Fact]
        public void RuralLimitOfSevenAndAHalfPercentLeavesOnlyTheTwelvePercentQuarterHour()
        {
            StiReport report = CreateVoltageReport(OperatingCondition.Rural);

            Assert.StartsWith("± 7.50 % ", Text(report, "MaxNegPosDifference"));
            Assert.Equal(false, report.Dictionary.Variables["Status"].ValueObject);
            // One faulty quarter hour of 9 Wh at 0.5 per energy unit and factor 2 + 12 - 10.
            Assert.StartsWith(18f.ToString("n2", CultureInfo.CurrentCulture), Text(report, "Comp_Usd_Page1"));
        }

        [Fact]
        public void FrequencyAndFlickerPagesJudgeTheRecord()
        {
            var rec = CreateRecord();
            // The first quarter hour of 10 s values at 50.6 Hz (+1.2 %), beyond the 15-minute (0.6 %) and 1-minute (1 %) limits.
            var f10 = rec.PQRecord.PQVoltageQualityData.Frequency10sIntervals.PQMeasurements[0].AsArray;
            for (int i = 0; i < 90; i++)
                f10[i] = 50.6f;
            for (int phase = 1; phase <= 3; phase++)
            {
                var pst = new PQChannel(new QuantityInfo(QuantityType.FlickerPST, PhaseType.Neutral, phase));
                pst.AddMeasurement(new PQMeasurement(IntervalType.Avg200Ms, Unit.None, Enumerable.Repeat(0.3f + 0.1f * phase, Intervals).ToArray()));
                rec.PQRecord.AddChannel(pst);
            }
            // The menu's averaging leaves the 200 ms Pst and the energy bins, interval types it does not average, as logged.
            Average(rec);
            var criteria = EvmenoReportGenerator.GetDefaultCriteria(rec);
            criteria.IncludeHarmonics = false;
            criteria.UnitCompensationF15Min = 0.5f;

            StiReport report = new EvmenoReportGenerator().CreateReport(rec, criteria);

            Assert.Equal("± 0.60 % ", Text(report, "MaxNegPosDifferenceF15").Substring(0, 9));
            Assert.Equal("0.00 % ÷ 1.20 %", Text(report, "Measured15"));
            Assert.Equal(false, report.Dictionary.Variables["Passedf15"].ValueObject);
            // One faulty quarter hour of factor 2 + (1.2 - 1) / 0.1 = 4 on the energy (2 Wh each) of the three values left
            // beyond the limit once the worst 1 % of the day is set aside, at 0.5 per unit.
            Assert.StartsWith(12f.ToString("n2", CultureInfo.CurrentCulture), Text(report, "Comp_Usd_Page2"));
            Assert.Equal("1.20 %", Text(report, "Measured1"));
            Assert.Equal(false, report.Dictionary.Variables["Passedf1"].ValueObject);
            // The highest Pst of the three phases, against the limit of 1.
            Assert.Equal("< 0.60 ", Text(report, "MeasuredFlicker"));
            Assert.Equal(true, report.Dictionary.Variables["PassedFlicker"].ValueObject);
            // The interruptions page lists the interruptions it counts (none set).
            Assert.Equal("0", Text(report, "Interrupts_NumOfBig"));
            report.Render();
        }

        [Fact]
        public void DailyFrequencyDayAtTheTopOfTheFirstBandIsCompensatedOnceAndADayTruncatedToTheToleranceIsNot()
        {
            // Five daily intervals of zero crossings at 50 Hz (4,320,000 cycles a day); the first and last days are
            // partial and left out. Day 2 counts 600.5 cycles more (600 whole cycles, within the ± 600 tolerance),
            // day 3 exactly 900 more (the top of the band where B is 1), day 4 the nominal count.
            var rec = PQTestRecords.Create(5, i => 230f, i => 50f, Family.PowerQualityPlus);
            rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration = 86400;
            rec.PQRecordProperties.ActualSettingsUsed.PowerMasterClampData.Add(new PowerMasterClampData());
            rec.PQRecordProperties.ActualSettingsUsed.PowerMasterClampData.Add(new PowerMasterClampData());
            rec.PQTimeAxis = new PQTimeAxis { ActualDateTime = Enumerable.Range(1, 5).Select(i => PQTestRecords.Start.AddDays(i)).ToArray() };
            var crossings = new PQChannel(new QuantityInfo(QuantityType.ZeroCrossing, PhaseType.Totals, 0));
            crossings.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.None, new[] { 4320000f, 4320600.5f, 4320900f, 4320000f, 4320000f }));
            rec.PQRecord.AddChannel(crossings);
            var f10 = new PQChannel(new QuantityInfo(QuantityType.Frequency10sDetailed, PhaseType.Totals, 0));
            f10.AddMeasurement(new PQMeasurement(IntervalType.Interval1Min, Unit.Hertz, Enumerable.Repeat(50f, 5 * 30).ToArray()));
            rec.PQRecord.PQVoltageQualityData.Frequency10sIntervals = f10;
            var bins = new PQChannel(new QuantityInfo(QuantityType.Apparent_RMS_Energy_Bins, PhaseType.Totals, 0));
            bins.AddMeasurement(new PQMeasurement(IntervalType.Normal, Unit.WattHours, Enumerable.Repeat(2f, 5).ToArray()));
            rec.PQRecord.AddChannel(bins);
            var criteria = EvmenoReportGenerator.GetDefaultCriteria(rec);
            criteria.IncludeVoltage = criteria.IncludeFreq15Min = criteria.IncludeFreq1Min = false;
            criteria.IncludeFlickerSeverity = criteria.IncludeHarmonics = criteria.IncludeInterrupts = false;
            criteria.UnitCompensationFDaily = 0.5f;

            StiReport report = new EvmenoReportGenerator().CreateReport(rec, criteria);

            Assert.Equal("1", Text(report, "NumberOfFaultyDays"));
            // B of 1 on the day's 2 Wh at 0.5 per energy unit.
            Assert.StartsWith(1f.ToString("n2", CultureInfo.CurrentCulture), Text(report, "CompUsdFD"));
        }

        [Fact]
        public void AnInterruptionWithinTheReferenceNumberAndDurationPassesAllInterruptions()
        {
            var rec = CreateRecord();
            var criteria = EvmenoReportGenerator.GetDefaultCriteria(rec);
            criteria.IncludeVoltage = criteria.IncludeFreq15Min = criteria.IncludeFreq1Min = criteria.IncludeFDaily = false;
            criteria.IncludeFlickerSeverity = criteria.IncludeHarmonics = false;
            // One unscheduled interruption of an hour against the low-voltage references of 6 interruptions and 10 hours.
            criteria.InterruptConfig.Add(new Page9FaultyIntervalsModel { FaultyTime = PQTestRecords.Start.AddHours(2), Duration = TimeSpan.FromHours(1) });

            StiReport report = new EvmenoReportGenerator().CreateReport(rec, criteria);

            Assert.Equal(true, report.Dictionary.Variables["Interrupts_PassedAll"].ValueObject);
        }

        [Fact]
        public void HarmonicsPageJudgesTheVoltageThdAndEachHarmonicOrder()
        {
            var rec = CreateRecord();
            // THD 3 % and a 5th harmonic of 1 %, on phase 2 THD 8.5 % and 5th harmonic 8 % for 30 intervals (over 5 % of the day).
            for (int phase = 1; phase <= 3; phase++)
            {
                int p = phase;
                Func<int, bool> distorted = i => p == 2 && i >= 120 && i < 150;
                var thd = new PQChannel(new QuantityInfo(QuantityType.VoltageTHD, PhaseType.Phase, p));
                thd.AddMeasurement(new PQMeasurement(IntervalType.THDpercAvg, Unit.Percent, Enumerable.Range(0, Intervals).Select(i => distorted(i) ? 8.5f : 3f).ToArray()));
                thd.AddMeasurement(new PQMeasurement(IntervalType.Interval10Min, Unit.Percent, Enumerable.Repeat(3f, Intervals).ToArray()));
                rec.PQRecord.AddChannel(thd);
                var h5 = new PQChannel(new QuantityInfo(QuantityType.VoltageHarmonic, PhaseType.Phase, p, IntervalType.Undefined, 5));
                h5.AddMeasurement(new PQMeasurement(IntervalType.HarmAvgPerc, Unit.Percent, Enumerable.Range(0, Intervals).Select(i => distorted(i) ? 8f : 1f).ToArray()));
                rec.PQRecord.AddChannel(h5);
            }
            var criteria = EvmenoReportGenerator.GetDefaultCriteria(rec);
            criteria.IncludeVoltage = criteria.IncludeFreq15Min = criteria.IncludeFreq1Min = criteria.IncludeFDaily = false;
            criteria.IncludeFlickerSeverity = criteria.IncludeInterrupts = false;
            criteria.UnitCompensationHarmonics = 0.5f;

            StiReport report = new EvmenoReportGenerator().CreateReport(rec, criteria);

            Assert.Equal(false, report.Dictionary.Variables["PassedHarmonics"].ValueObject);
            // Ten faulty quarter hours of 6 Wh, each of factor ((8.5 - 8) / 8 + (8 - 6) / 6 / 3)², at 0.5 per unit.
            Assert.StartsWith(0.90f.ToString("n2", CultureInfo.CurrentCulture), Text(report, "CompUsdHarmonics"));
            report.Render();
            string pdf = ReportTemplateTests.Export(report, "ExportPdf", ".pdf");
            // The THD row against its 8 % limit, the 5th harmonic's against 6 % (medium and low voltage).
            Assert.Contains("Voltage total harmonic distortion", pdf);
            Assert.Contains("8.50 %", pdf);
            Assert.Contains("< 6.00 %", pdf);
            Assert.Contains("8.00 %", pdf);
            Assert.Contains("10:05", pdf);
            Assert.Contains("12:20", pdf);
            // The program's pass and fail words, not the booleans.
            Assert.Contains("Result: Failed", pdf);
            Assert.Contains("8.00 %, status Failed", pdf);
            Assert.DoesNotContain("True", pdf);
            Assert.DoesNotContain("False", pdf);
        }

        [Fact]
        public void EvmenoAveragingGivesEachFiveMinuteValueTheRmsOfItsQuarterHourAndKeepsTheEnergy()
        {
            var rec = CreateRecord();
            // Phase 3 at 227, 230 and 233 V in turn.
            var u3 = rec.PQRecord.GetChannels(c => c.QuantityInfo.QuantityType == QuantityType.Voltage && c.QuantityInfo.PhaseNumber == 3).First().PQMeasurements[0].AsArray;
            for (int i = 0; i < u3.Length; i++)
                u3[i] = 227f + 3 * (i % 3);

            Average(rec);

            // Every 5-minute slot holds the RMS of its quarter hour: sqrt((227² + 230² + 233²) / 3).
            double quarterHour = Math.Sqrt((227.0 * 227 + 230.0 * 230 + 233.0 * 233) / 3);
            Assert.All(u3, v => Assert.Equal(quarterHour, v, 3));
            // The 15-minute energy the compensation is computed from keeps its value.
            var ep = rec.PQRecord.GetChannels(c => c.QuantityInfo.QuantityType == QuantityType.ActivePower && c.QuantityInfo.PhaseNumber == 1).First();
            Assert.All(ep.GetMeasurements(m => m.IntervalType == IntervalType.Interval15Min).First().AsArray, v => Assert.Equal(3f, v));
        }

        [Fact]
        public void EvmenoTrimmingLeavesARecordWithNoTimestampAtFiveOrThirtyFivePastWhole()
        {
            var rec = CreateRecord();
            // The day's 5-minute values logged from 00:07, so no interval ends at :05 or :35 (nor at :00 or :30).
            rec.PQTimeAxis.ActualDateTime = rec.PQTimeAxis.ActualDateTime.Select(t => t.AddMinutes(2)).ToArray();

            new EvmenoRecordTrimmer(rec, new Evmeno5MinIndexProvider()).Trim();

            Assert.Equal(Intervals, rec.PQTimeAxis.ActualDateTime.Length);
        }
    }
}
