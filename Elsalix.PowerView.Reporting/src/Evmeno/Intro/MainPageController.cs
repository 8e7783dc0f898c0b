/*
 * Turns one recording's properties and the report criteria into named Stimulsoft variables, all in
 * the "Page1" category, so the report's intro page can bind instrument, timing, wiring and label
 * text. Each value is formatted through Localization or read from localized resources before it is
 * handed to the report.
 */
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.RecordInfo;
using Elsalix.PowerView.Reporting.Evmeno.Resources;
using Stimulsoft.Report.Dictionary;
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.Evmeno.Intro
{
    public static class MainPageController
    {
        /// <summary>
        /// As an iterator, this runs only when the sequence is enumerated, so a missing property
        /// fails at that point rather than at the call; each enumeration builds the variables
        /// again.
        /// </summary>
        public static IEnumerable<StiVariable> GetVariables(PQ.PQRecordProperties props, ReportCriteria criteria)
        {
            // Hardware version goes in as the first format argument and firmware as the second of
            // the localized pattern.
            string instrumentInfoVersion = string.Format(Localization.GetString("InstrumentHardwareFirmware"), props.ActualInstrumentUsed.HardwareVersionExtended,
            props.ActualInstrumentUsed.FirmwareVersionExtended);
            yield return new StiVariable("Page1", "Instrument_name", props.ActualInstrumentUsed.Model);
            yield return new StiVariable("Page1", "Firmware", instrumentInfoVersion);
            yield return new StiVariable("Page1", "Serial_Number", props.ActualInstrumentUsed.SerialNumber);
            var pmClampDataProvider = new PowerMasterClampDataDescriptionProvider();
            // Only the clamp data entry at index 1 is described.
            yield return new StiVariable("Page1", "Current_Clamps", pmClampDataProvider.GetDescription(props.ActualSettingsUsed.PowerMasterClampData[1]));
            yield return new StiVariable("Page1", "Start_Time", Localization.GetLongDateTimeWithMs(props.ActualStartTime));
            yield return new StiVariable("Page1", "Stop_Time", Localization.GetLongDateTimeWithMs(props.ActualStopTime));
            // Recorded length is the interval count times the interval duration, read as seconds:
            // 144 intervals of 600 give 86400 seconds, one day.
            yield return new StiVariable("Page1", "Duration", Localization.GetDuration(System.TimeSpan.FromSeconds(props.NumberOfIntervals * props.ActualSettingsUsed.IntervalDuration)));
            // This holds the interval count, not the interval length.
            yield return new StiVariable("Page1", "Interval", props.NumberOfIntervals);
            // Nominal voltage comes from the criteria, not the recorded settings, and is followed
            // by a space and the range text for the recorded wiring.
            yield return new StiVariable("Page1", "Nominal_Voltage", Localization.GetValueWithUnit(criteria.NominalVoltage, PQ.Unit.Volts)
                + " " + Localization.GetURangeWithLL(props.ActualSettingsUsed.PhaseWiring));
            yield return new StiVariable("Page1", "Connection", Localization.GetPhaseWiring(props.ActualSettingsUsed.PhaseWiring));
            var fdp = new PowerMasterFrequencyDescriptionProvider();
            yield return new StiVariable("Page1", "Frequency", OSResource.fnom + " = " + fdp.GetDescription(criteria.NominalFrequency)); ;
            // These last three are fixed localized labels, not recording data.
            yield return new StiVariable("Page1", "THD_yAxis", OSResource.THD_yAxis);
            yield return new StiVariable("Page1", "Failed", OSResource.Failed);
            yield return new StiVariable("Page1", "Pass", OSResource.Pass);

        }
    }
}
