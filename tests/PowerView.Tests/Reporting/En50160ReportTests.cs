/*
 * Tests the EN 50160 report on made-up and imported records. Most tests build a record with
 * PQTestRecords and a report through CreateReportAsync, then read its compliance variables. One
 * test renders the report and checks the exported PDF text. ImportedRecord writes a V3 general
 * record file to a temporary folder and runs it through the import, so the last two tests see the
 * ten-second frequency as the import produces it. The week test first splits the record through
 * the report's record provider, so only one week is judged.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.EN50160;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using PowerView.Tests.V3Common;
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
        /// <summary>
        /// Every power channel is on phase 1 and has 144 thirty-minute values of the same number.
        /// </summary>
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
            // Building the report adds no tan phi channel to the record, because the record has no
            // power channels to derive it from.
            Assert.DoesNotContain(rec.PQRecord.PQChannels, c => c.QuantityInfo.QuantityType == QuantityType.Tangens);
        }

        [Fact]
        public void ReportShowsVoltagePassedAndFrequencyFailedAndExportsThem()
        {
            // The voltage cycles 228 to 232 V with i % 5, and the frequency is fixed at 52.5 Hz.
            var rec = PQTestRecords.Create(144, i => 228f + (i % 5), i => 52.5f);
            // The tan phi page reads phase 1's 30-minute active and inductive reactive power.
            AddPower(rec, QuantityType.ActivePowerPositive, Unit.Watts, 1000f);
            AddPower(rec, QuantityType.ReactivePowerInductivePositive, Unit.VoltAmpsReactive, 400f);
            // The 5th voltage harmonic at 7 % of the fundamental, above its 6 % limit.
            var harmonic = new PQChannel(new QuantityInfo(QuantityType.VoltageHarmonic, PhaseType.Phase, 1, IntervalType.Undefined, 5));
            // The harmonic takes the interval type that the default criteria look for on this
            // record's instrument family, so the report finds it.
            harmonic.AddMeasurement(new PQMeasurement(EN50160DefaultCriteriaProvider.GetDefaultIntervalType(QuantityType.VoltageHarmonic,
                rec.PQRecordProperties.ActualInstrumentUsed.Family), Unit.Percent, Enumerable.Repeat(7f, 144).ToArray()));
            rec.PQRecord.AddChannel(harmonic);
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
            // Each voltage harmonic row holds its own order's results.
            Assert.Matches(@"\n5 \| 7[.,]00 % Failed\s+\| n/a", pdf);
        }

        [Fact]
        public void NegativeSequenceUnbalanceOfAV3RecordIsJudged()
        {
            // As the V3 import gives it: the whole-system negative-sequence unbalance of a PowerPV record, 0.4 %.
            var rec = PQTestRecords.Create(144, i => 230f, i => 50f, Family.PowerPV);
            rec.PQRecord.AddChannel(new PQChannel(new QuantityInfo(QuantityType.VoltageUnsymmetryNegative, PhaseType.Totals),
                new PQMeasurement(IntervalType.RmsAvg, Unit.Percent, Enumerable.Repeat(0.4f, 144).ToArray())));

            StiReport report = new En50160ReportGenerator(new IgnorableCriteriaProvider())
                .CreateReportAsync(new SimpleReportRecordProvider(rec), new EN50160ReportSettings()).Result;

            Assert.Contains("Passed", report.Dictionary.Variables["EN50160Compliance_VoltageUnsymmetryNegative"].ValueObject.ToString());
            // The measurement is looked for in the current culture's format, such as 0.40.
            Assert.Contains(0.4.ToString("0.00"), report.Dictionary.Variables["VoltageUnsymmetryNegative_Meas"].ValueObject.ToString());
        }

        /// <summary>
        /// A V3 general record as the import gives it, from 5 March 2024: phase voltages, the 10-minute frequency and
        /// its 60 ten-second values per interval.
        /// </summary>
        private static PQDataSingleRecord ImportedRecord(int intervals, Func<int, float> frequency)
        {
            // Writes a time as the separate date and time elements the file uses, always with 0
            // seconds.
            string T(DateTime t) => $"<year>{t.Year}</year><month>{t.Month}</month><day>{t.Day}</day><hour>{t.Hour}</hour><min>{t.Minute}</min><sec>0</sec>";
            var start = new DateTime(2024, 3, 5);
            string Interval(int k)
            {
                float f = frequency(k);
                // Interval k ends at start plus 10 × (k + 1) minutes. Its ten-second block starts
                // at start plus 10 × k minutes and holds 60 values, which make up 10 minutes.
                return "<RECORD_RESULTS><LAST_TIME>" + T(start.AddMinutes(10 * (k + 1))) + "</LAST_TIME><flag>0</flag><VOLTAGES>" +
                       string.Concat(Enumerable.Range(1, 3).Select(p => $"<U phase=\"u{p}\"><rms><min>228</min><max>232</max><rms>230</rms></rms></U>")) +
                       $"</VOLTAGES><f_10s><min>{f}</min><max>{f}</max><avgA>{f}</avgA></f_10s><freq10s><timeFirst>" + T(start.AddMinutes(10 * k)) +
                       "</timeFirst><freqs>" + string.Concat(Enumerable.Repeat($"<freq>{f}</freq><flag>0</flag>", 60)) + "</freqs></freq10s></RECORD_RESULTS>\n";
            }
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                // The file is named like a general record, and the record type passed below is
                // RecordType.General to match.
                string file = Path.Combine(dir, "R0001GEN.XML");
                File.WriteAllText(file, "<Project>" + RecordFileTests.Settings("<RECORD_PARAMS><INTERVAL>600</INTERVAL><START_TIME>" + T(start) +
                    "</START_TIME></RECORD_PARAMS><SIGNALING><SIGNAL1><f>316.6</f></SIGNAL1><SIGNAL2><f>1060</f></SIGNAL2></SIGNALING>") +
                    "<RECORDS>" + string.Concat(Enumerable.Range(0, intervals).Select(Interval)) + "</RECORDS></Project>");
                // Only the first record produced by the import is returned.
                return new TransferredFileProcessor(new BinToPQDataProcess(RecordType.General, file, new ProgressCallbacksParams(), null, dir))
                    .Get(file).PQDataRecords[0];
            }
            finally
            {
                // The folder is deleted once the record has been read, including when the import
                // throws.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TenSecondFrequencyOfAnImportedRecordIsMeasured()
        {
            // A day, 50.6 Hz in one interval.
            var rec = ImportedRecord(144, k => k == 70 ? 50.6f : 50f);

            StiReport report = new En50160ReportGenerator(new IgnorableCriteriaProvider())
                .CreateReportAsync(new SimpleReportRecordProvider(rec), new EN50160ReportSettings()).Result;

            // The frequency over the whole range is reported as passed, and its maximum shows
            // 50.60.
            Assert.Equal(Localization.GetString("ReportPassed"), report.Dictionary.Variables["Frequency_ResultFull"].ValueObject.ToString());
            Assert.Contains("50.60", report.Dictionary.Variables["Frequency_MeasFull"].ValueObject.ToString());
        }

        [Fact]
        public void WeekReportedJudgesItsOwnTenSecondFrequency()
        {
            // Nine days from a Tuesday; the week reported starts on the Wednesday and holds the only excursion,
            // 49.4 Hz for an hour on its last day: 0.6 % of the week, above the 0.5 % allowed (0.46 % of the nine days).
            var rec = ImportedRecord(9 * 144, k => k >= 7 * 144 && k < 7 * 144 + 6 ? 49.4f : 50f);
            var settings = new EN50160ReportSettings();

            // The first week of the split is used, and the test expects it to begin on the
            // Wednesday.
            var week = new ReportRecordProviderFactory().Get(rec, PQStandard.EN50160)
                .GetRecordsSplit(TimeSpan.FromDays(7), new SplitRecordSettingsAdapter(settings)).First();
            StiReport report = new En50160ReportGenerator(new IgnorableCriteriaProvider())
                .CreateReportAsync(new SimpleReportRecordProvider(week), settings).Result;

            // Only the week judged on its own intervals fails; judged over all nine days, the same
            // excursion would stay under 0.5 %.
            Assert.Contains("Failed", report.Dictionary.Variables["EN50160Compliance_Frequency"].ValueObject.ToString());
        }
    }
}
