/*
 * Copies a record's recorded settings and instrument details into report variables. Durations are
 * formatted for display, and values are shown with their units.
 */
using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.Custom.Pages
{
    public partial class MainPageGenerator
    {
        /// <summary>
        /// Registers the phase names of the record's phase type and the record's measurement and
        /// instrument properties, under the names the other reports' first pages use.
        /// </summary>
        private static void RegisterProperties(StiReport report, PQDataSingleRecord record)
        {
            var properties = record.PQRecordProperties;
            var settings = properties.ActualSettingsUsed;
            var instrument = properties.ActualInstrumentUsed;

            report.Register(RegisterPhaseName(settings.PhaseType));
            // Start and stop times are registered as the raw property values. The later variables,
            // apart from the instrument ones, are formatted strings.
            report.Register(new StiVariable("", "Measurement_StartTime", properties.ActualStartTime));
            report.Register(new StiVariable("", "Measurement_StopTime", properties.ActualStopTime));
            report.Register(new StiVariable("", "Measurement_Duration", Localization.GetDuration(properties.Duration)));
            // IntervalDuration is taken as seconds: 600 becomes a 10-minute TimeSpan before
            // GetDurationLong formats it.
            report.Register(new StiVariable("", "Measurement_Interval", Localization.GetDurationLong(TimeSpan.FromSeconds(settings.IntervalDuration))));
            report.Register(new StiVariable("", "Measurement_Connection", Localization.DescribePhaseWiring(settings.PhaseWiring)));
            // Nominal values are formatted with fixed units, volts and hertz, through the current
            // localization.
            report.Register(new StiVariable("", "Measurement_NominalVoltage", Localization.GetValueWithUnit(settings.NominalVoltage, Unit.Volts)));
            report.Register(new StiVariable("", "Measurement_NominalFrequency", Localization.GetValueWithUnit(settings.NominalFrequency, Unit.Hertz)));
            // With no instrument, the three instrument variables are still registered, with null
            // values.
            report.Register(new StiVariable("", "Instrument_Name", instrument?.Name));
            report.Register(new StiVariable("", "Instrument_Model", instrument?.Model));
            report.Register(new StiVariable("", "Instrument_SerialNumber", instrument?.SerialNumber));
        }
    }
}
