/*
 * Create fills one PQDataSingleRecord with a fixed site, instrument and setting, a time axis, and
 * a voltage and a frequency channel whose values come from the caller's functions.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace PowerView.Tests.PQ
{
    /// <summary>
    /// Builds made-up records as the instrument parsers do: a site, an instrument, settings, a time
    /// axis of 10-minute intervals and voltage and frequency channels.
    /// </summary>
    internal static class PQTestRecords
    {
        public static readonly DateTime Start = new DateTime(2024, 3, 4, 0, 0, 0);

        /// <summary>
        /// Both functions receive interval indexes from 0 to intervals - 1, one value per time
        /// stamp. The family argument only changes the instrument's Family.
        /// </summary>
        public static PQDataSingleRecord Create(int intervals, Func<int, float> voltage, Func<int, float> frequency, Family family = Family.PowerQ)
        {
            var site = new PQSite { Name = "Substation 4", City = "Ljubljana", Country = "SI" };
            site.PQSubSites.Add(new PQSubSite { Name = "Feeder 2", Location = "Bay 7" });
            var instrument = new PQInstrument { Name = "Analyser", Model = "MI 2892", SerialNumber = "12345678", Family = family, FileVersion = 312 };
            var setting = new PQRecordSetting { Name = "Week", IntervalDuration = 600, NominalVoltage = 230, NominalFrequency = 50, PhaseWiring = PhaseWiring.FourWire };
            setting.VoltageRatios.Add(new PQChannelRatio(1, 230, 1.0));

            var rec = new PQDataSingleRecord();
            var props = rec.PQRecordProperties;
            props.Name = "EN 50160 week";
            props.MainType = RecordMainType.PowerQualityEN50160;
            props.ActualSiteUsed = site;
            props.ActualInstrumentUsed = instrument;
            props.ActualSettingsUsed = setting;
            props.ActualStartTime = Start;
            // The stop time equals the last time stamp. For 3 intervals the stamps are Start plus
            // 10, 20 and 30 minutes, and the stop time is Start plus 30.
            props.ActualStopTime = Start.AddMinutes(10 * intervals);
            props.NumberOfIntervals = intervals;
            props.AdvancedProperties.Add("Trigger.Source", "None");

            // Stamps mark the end of each interval, so the first one is Start plus 10 minutes, not
            // Start, and the spacing matches the 600 s IntervalDuration.
            rec.PQTimeAxis = new PQTimeAxis { ActualDateTime = Enumerable.Range(1, intervals).Select(i => Start.AddMinutes(10 * i)).ToArray() };

            var u = new PQChannel(new QuantityInfo(QuantityType.Voltage, PhaseType.Phase, 1));
            u.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Volts, Enumerable.Range(0, intervals).Select(voltage).ToArray()));
            // Voltage is added first and frequency second, and other tests read PQChannels[0] as
            // the voltage channel.
            rec.PQRecord.AddChannel(u);

            var f = new PQChannel(new QuantityInfo(QuantityType.Frequency, PhaseType.Totals, 0));
            f.AddMeasurement(new PQMeasurement(IntervalType.RmsAvg, Unit.Hertz, Enumerable.Range(0, intervals).Select(frequency).ToArray()));
            rec.PQRecord.AddChannel(f);
            // Adds one zero flag per interval.
            rec.PQRecord.Flags = new int[intervals];
            return rec;
        }
    }
}
