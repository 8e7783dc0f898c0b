/*
 * Fills the Stimulsoft report's MainPage with variables that the report template binds to.
 * Generate is the only entry point: it switches the page on or off, registers the general
 * variables, adds both logos and then registers the contact variables. The values come from two
 * sources. The recorded PQDataSingleRecord supplies the times, interval, wiring, frequency,
 * instrument and clamps. LanrimexReportSettings supplies the bus voltage, transformer data, load
 * current, monitoring period, logos and contacts, and its short-circuit calculator must already
 * exist before Generate runs.
 */
using Stimulsoft.Report;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.RecordInfo;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using System.Collections.Generic;
using Elsalix.PowerView.Reporting.IEEE519;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using System;
using Elsalix.PowerView.Reporting.IEEE519.Pages;
using Elsalix.PowerView.Reporting.LANRIMEX.Resources;
using Result = Elsalix.PowerView.Reporting.IEEE519.Result;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
    /// <summary>
    /// Fills the main report page with measurement, instrument, transformer and contact variables.
    /// It also hides the page when IncludeGeneral is off.
    /// </summary>
    public class MainPageGenerator : IGeneratePage
    {
        /// <summary>
        /// The report is changed in place. Generate adds variables to its dictionary and never
        /// replaces the report.
        /// </summary>
        private readonly StiReport _report;
        private readonly PQDataSingleRecord _rec;
        private readonly LanrimexReportSettings _reportSettings;

        /// <summary>
        /// Only the references are stored, so any settings changes made between construction and
        /// Generate still reach the report.
        /// </summary>
        public MainPageGenerator(StiReport report, PQDataSingleRecord rec, LanrimexReportSettings reportSettings)
        {
            _report = report;
            _rec = rec;
            _reportSettings = reportSettings;
        }

        public void Generate()
        {
            // The template is expected to contain a page named MainPage.
            StiComponent page = _report.Pages["MainPage"];
            // Disabling the page still lets the variables below be registered, so other pages that
            // use them keep resolving.
            page.Enabled = _reportSettings.IncludeGeneral;
            RegisterGeneralReportVariables();
            AddLogos();
            // The contact variables are registered through Register on the report rather than
            // added one by one like the general variables.
            ReportContactsProvider contactsDataProvider = new ReportContactsProvider(_reportSettings);
            IEnumerable<StiVariable> contactVariables = contactsDataProvider.GetVariables();
            _report.Register(contactVariables);
        }
        private void AddLogos()
        {
            // The names CompanyLogo and ClientLogo are the keys under which the template finds
            // each image.
            ReportImage reportImage = new ReportImage(_report, new ImageProcessor());
            reportImage.AddImage(_reportSettings.CompanyLogo, "CompanyLogo");
            reportImage.AddImage(_reportSettings.ClientLogo, "ClientLogo");
        }
        private void RegisterGeneralReportVariables()
        {
            // The nominal voltage combines the bus voltage in volts with a phase-type label, which
            // HtmlHelper.TextSubscript wraps as a subscript.
            string lNominalVoltage = Localization.GetValueWithUnit(_reportSettings.ReportSettingsBusVoltage, Unit.Volts);
            // GetCalculator returns null until ShortCurrentType has been set on the settings, so
            // this line assumes that has happened.
            lNominalVoltage += HtmlHelper.TextSubscript(Localization.GetLLLN(_reportSettings.GetCalculator().PhaseType));

            // The first StiVariable argument is the category, and it is left empty for every
            // variable here.
            _report.Dictionary.Variables.Add(new StiVariable("", "Measurement_NominalVoltage", lNominalVoltage));
            // Start and stop here come from the recorded data, while Measurement_MonitoringPeriod
            // below uses the times from the settings. The two can differ.
            _report.Dictionary.Variables.Add(new StiVariable("", "Measurement_StartTime", _rec.PQRecordProperties.ActualStartTime));
            // The start and stop times are passed as DateTime values, so the template decides how
            // they are formatted.
            _report.Dictionary.Variables.Add(new StiVariable("", "Measurement_StopTime", _rec.PQRecordProperties.ActualStopTime)); 
            _report.Dictionary.Variables.Add(new StiVariable("", "Measurement_Duration", Localization.GetDuration(_rec.PQRecordProperties.Duration)));
            // IntervalDuration is taken as seconds; for example, 600 becomes a 10-minute interval.
            _report.Dictionary.Variables.Add(new StiVariable("", "Measurement_Interval", Localization.GetDurationLong(TimeSpan.FromSeconds(_rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration))));
            _report.Dictionary.Variables.Add(new StiVariable("", "Measurement_Connection", Localization.DescribePhaseWiring((_rec.PQRecordProperties.ActualSettingsUsed.PhaseWiring)))); 
            // The nominal frequency setting from the recording is turned into text by a
            // description provider, not by Localization.
            _report.Dictionary.Variables.Add(new StiVariable("", "Measurement_NominalFrequency", new PowerMasterFrequencyDescriptionProvider().GetDescription(_rec.PQRecordProperties.ActualSettingsUsed.NominalFrequency)));
            _report.Dictionary.Variables.Add(new StiVariable("", "Measurement_Impedance", Localization.GetValueWithUnit(_reportSettings.ReportSettingsTrafoImpedance, Unit.Percent)));
            // The transformer capacity is labelled with a kilo prefix on volt-amperes.
            _report.Dictionary.Variables.Add(new StiVariable("", "Measurement_Capacity", Localization.GetValueWithUnit(_reportSettings.ReportSettingsTrafoCapac, new UnitInfo(Unit.VoltAmps, UnitPrefix.Kilo))));

            // The short-circuit current is recalculated at generation time rather than read from
            // ManualIscEntry, so a fixed manual value does not appear here.
            string lNominalCurrent = Localization.GetValueWithUnit(_reportSettings.GetCalculator().CalculateShortCircuitCurrent(), Unit.Amps);
            _report.Dictionary.Variables.Add(new StiVariable("", "Measurement_ShortCurrent", lNominalCurrent));
            // The load current is the maximum demand entered in the settings, not a value measured
            // in the recording.
            _report.Dictionary.Variables.Add(new StiVariable("", "Measurement_LoadCurrent", Localization.GetValueWithUnit(_reportSettings.ReportSettingsMaxLoadCurr, Unit.Amps)));

            _report.Dictionary.Variables.Add(new StiVariable("", "Instrument_Name", _rec.PQRecordProperties.ActualInstrumentUsed.Name));
            _report.Dictionary.Variables.Add(new StiVariable("", "Instrument_Model", _rec.PQRecordProperties.ActualInstrumentUsed.Model));
            // Instrument_Manufacturer is filled from the instrument's Company property.
            _report.Dictionary.Variables.Add(new StiVariable("", "Instrument_Manufacturer", _rec.PQRecordProperties.ActualInstrumentUsed.Company));
            _report.Dictionary.Variables.Add(new StiVariable("", "Instrument_SerialNumber", _rec.PQRecordProperties.ActualInstrumentUsed.SerialNumber));
            _report.Dictionary.Variables.Add(new StiVariable("", "Instrument_FW", _rec.PQRecordProperties.ActualInstrumentUsed.FirmwareVersionExtended));
            // The operator shown is the Windows account running the generation, not a value taken
            // from the recording.
            _report.Dictionary.Variables.Add(new StiVariable("", "Instrument_Operater", Environment.UserName));

            // The ITDDUnit resource is a format string, and the localized percent unit is inserted
            // into it.
            _report.Dictionary.Variables.Add(new StiVariable("", "ITDD_Perc", string.Format(LanrimexResources.ITDDUnit, Localization.GetString("UnitPercent"))));

            _report.Dictionary.Variables.Add(new StiVariable("", "VoltagePercent", Localization.GetQuantityTypeUnit(QuantityType.FundVoltage, Unit.Percent)));
            _report.Dictionary.Variables.Add(new StiVariable("", "CurrentPercent", Localization.GetQuantityTypeUnit(QuantityType.FundCurrent, Unit.Percent)));

            // ThdTdd is a single header string of the form THD [unit] / TDD [unit], where the
            // labels and unit are localized.
            _report.Dictionary.Variables.Add(new StiVariable("", "ThdTdd", Localization.GetString("THD") + " [" + Localization.GetUnit(Unit.Percent) + "]" + " / " + Localization.GetString("TDD") + " [" + Localization.GetUnit(Unit.Percent) + "]"));

            // These two resources are looked up by key. If a key is missing, GetString returns
            // null and String.Format then throws ArgumentNullException.
            _report.Dictionary.Variables.Add(new StiVariable("", "HarmonicsUnit", String.Format(LanrimexResources.ResourceManager.GetString("Harmonics"), Localization.GetUnit(Unit.Percent))));
            _report.Dictionary.Variables.Add(new StiVariable("", "LimitUnit", String.Format(LanrimexResources.ResourceManager.GetString("LimitUnit"), Localization.GetUnit(Unit.Percent))));           


            // Unlike the earlier start and stop variables, this one is a preformatted string that
            // uses DateTime.ToString with the current culture, joined as start - stop.
            _report.Dictionary.Variables.Add(new StiVariable("", "Measurement_MonitoringPeriod", _reportSettings.ActualStartTime.ToString() + " - " + _reportSettings.ActualStopTime.ToString()));
            // The clamp description is built from the record's properties, so it describes the
            // clamps used during the recording.
            ClampDescriptionProvider clampDescriptionProvider = new ClampDescriptionProvider(_rec.PQRecordProperties);
            _report.Dictionary.Variables.Add(new StiVariable("", "Instrument_Clamps", clampDescriptionProvider.GetDescription()));   
        }
        public IList<Result> Results => throw new NotImplementedException();
    }
}
