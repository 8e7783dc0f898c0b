/*
 * Fills a 144-interval record with totals channels through Add, runs the energy demand generator
 * on it and checks the report's variables and, in the first test, its exported PDF text. Each test
 * fills the record first, then builds settings spanning the record's actual start and stop times,
 * then blocks on CreateReportAsync through Result. Only the first test renders and exports. The
 * second reads just the TimeFrame variable and the Interval that generation leaves in the
 * settings.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.EnergyDemand;
using Itenso.TimePeriod;
using PowerView.Tests.PQ;
using Stimulsoft.Report;
using Xunit;
using EnergyDirection = Elsalix.PowerView.Reporting.Common.EnergyDirection;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// The energy demand report of a made-up day of an MI 3155 four-wire record whose totals
    /// channels carry constant power values, three power peaks and 500 Wh of energy per 10 minutes.
    /// </summary>
    public class EnergyDemandReportTests
    {
        [Fact]
        public void ConsumedDemandRowsComeFromTheRecordedPowerChannels()
        {
            // 144 intervals with 230 V and 50 Hz in each; at 10 minutes per interval this is the
            // one recorded day.
            var rec = PQTestRecords.Create(144, i => 230f, i => 50f, Family.MI3155);
            Add(rec, QuantityType.ActivePowerPositive, Unit.Watts, 1000f, IntervalType.RmsAvgAgg);
            // Add finds the ActivePowerPositive channel made on the line above, so this RmsAvg
            // measurement joins that channel. It is 1000 W except at intervals 50, 100 and 10,
            // which give the 3000, 2500 and 2000 W peaks ranked later.
            Add(rec, QuantityType.ActivePowerPositive, Unit.Watts, 1000f, IntervalType.RmsAvg, i => i == 50 ? 3000f : i == 100 ? 2500f : i == 10 ? 2000f : 1000f);
            Add(rec, QuantityType.FundamentalActivePowerPositive, Unit.Watts, 900f, IntervalType.RmsAvgAgg);
            Add(rec, QuantityType.FundamentalReactivePowerInductivePositive, Unit.VoltAmpsReactive, 300f, IntervalType.RmsAvgAgg);
            Add(rec, QuantityType.FundamentalReactivePowerCapacitivePositive, Unit.VoltAmpsReactive, 100f, IntervalType.RmsAvgAgg);
            Add(rec, QuantityType.UnbalancedFundamentalApparentPowerPositive, Unit.VoltAmps, 50f, IntervalType.RmsAvgAgg);
            Add(rec, QuantityType.ApparentReactivePowerPositive, Unit.VoltAmps, 40f, IntervalType.RmsAvgAgg);
            Add(rec, QuantityType.FundamentalApparentPowerEffectivePositive, Unit.VoltAmps, 800f, IntervalType.RmsAvgAgg);
            Add(rec, QuantityType.FundamentalApparentPowerPositive, Unit.VoltAmps, 500f, IntervalType.RmsAvgAgg);
            // 500 Wh in each of the 144 intervals sums to 72000 Wh, the energy asserted at the
            // end.
            Add(rec, QuantityType.ActiveEnergyPositive, Unit.WattHours, 500f, IntervalType.RmsAvg);
            // With one day as the interval, the whole record falls into a single bucket, so each
            // table shows one row per quantity.
            var settings = new EnergyDemandSettings(new TimeRange(rec.PQRecordProperties.ActualStartTime, rec.PQRecordProperties.ActualStopTime))
            {
                Interval = TimeSpan.FromDays(1),
                EnergyDirection = EnergyDirection.Consumed,
            };

            // Result waits for generation to finish; a failure inside it surfaces here as an
            // AggregateException.
            StiReport report = new EnergyDemandReportGenerator().CreateReportAsync(new SimpleReportRecordProvider(rec), settings).Result;
            // A day bucket is labelled with its start, so the time frame is the recorded day.
            Assert.Contains(TimeFrame(PQTestRecords.Start, PQTestRecords.Start.AddDays(1)), Text(report, "TimeFrame"));
            // The report is rendered so that the export has pages to turn into text.
            report.Render();
            string pdf = ReportTemplateTests.Export(report, "ExportPdf", ".pdf");

            // Average demand: one row per recorded quantity, then harmonic pollution (40 / 800) and
            // load unbalance (50 / 500) in percent.
            Assert.Contains("Fundamental active power positive | 900.00 ", pdf);
            // 100.00 is the constant capacitive value added above; the inductive 300 does not
            // appear on this row.
            Assert.Contains("Fundamental reactive power capacitive positive | 100.00 ", pdf);
            Assert.Contains("Harmonic pollution positive | 5.00 ", pdf);
            Assert.Contains("Fundamental total load unbalance positive | 10.00 ", pdf);
            // The charts: P1+, the net reactive power (inductive less capacitive), SU1 and SeN.
            Assert.Contains("\n900 | 200 | 50 | 40 | ", pdf);
            // The three highest power intervals, highest first.
            Assert.Matches(@"1 \| [^|]+ \| [^|]+ \| 3000\.00[\s\S]*2 \| [^|]+ \| [^|]+ \| 2500\.00[\s\S]*3 \| [^|]+ \| [^|]+ \| 2000\.00", pdf);
            // Energy demand: the day's consumed active energy.
            Assert.Contains("Active energy positive | 72000.00 ", pdf);
        }

        [Fact]
        public void ADayRecordIsReportedPerHourByDefault()
        {
            var rec = PQTestRecords.Create(144, i => 230f, i => 50f, Family.MI3155);
            Add(rec, QuantityType.ActivePowerPositive, Unit.Watts, 1000f, IntervalType.RmsAvg);
            Add(rec, QuantityType.ActiveEnergyPositive, Unit.WattHours, 500f, IntervalType.RmsAvg);
            // No Interval is set here, so the generator picks one from the record's one-day span.
            var settings = new EnergyDemandSettings(new TimeRange(rec.PQRecordProperties.ActualStartTime, rec.PQRecordProperties.ActualStopTime));

            StiReport report = new EnergyDemandReportGenerator().CreateReportAsync(new SimpleReportRecordProvider(rec), settings).Result;

            // The generator writes the chosen interval back into the settings object it was given,
            // so the default is read from that object after generation.
            Assert.Equal(TimeSpan.FromHours(1), settings.Interval);
            Assert.Contains(TimeFrame(PQTestRecords.Start, PQTestRecords.Start.AddDays(1)), Text(report, "TimeFrame"));
        }

        /// <summary>
        /// Builds the expected "start - end" text with Localization's long date format, so the
        /// expectation follows the current culture.
        /// </summary>
        private static string TimeFrame(DateTime start, DateTime end)
        {
            return Localization.GetLongDateTimeWithoutMs(start) + " - " + Localization.GetLongDateTimeWithoutMs(end);
        }

        /// <summary>
        /// Reads a dictionary variable's value as text; a missing variable or a null value throws
        /// instead of returning an empty string.
        /// </summary>
        private static string Text(StiReport report, string variable)
        {
            return report.Dictionary.Variables[variable].ValueObject.ToString();
        }

        /// <summary>
        /// Reuses the first channel of the quantity type or makes a Totals channel with phase
        /// number 0, then adds one measurement of 144 values. When values is given, it replaces the
        /// constant value. The Contains check keeps an existing channel from being added a second
        /// time.
        /// </summary>
        private static void Add(PQDataSingleRecord rec, QuantityType qType, Unit unit, float value, IntervalType interval, Func<int, float> values = null)
        {
            var channel = rec.PQRecord.PQChannels.FirstOrDefault(c => c.QuantityInfo.QuantityType == qType)
                          ?? new PQChannel(new QuantityInfo(qType, PhaseType.Totals, 0));
            if (!rec.PQRecord.PQChannels.Contains(channel))
                rec.PQRecord.AddChannel(channel);
            channel.AddMeasurement(new PQMeasurement(interval, unit, Enumerable.Range(0, 144).Select(values ?? (i => value)).ToArray()));
        }
    }
}
