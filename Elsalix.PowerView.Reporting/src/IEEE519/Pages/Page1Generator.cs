/*
 * Fills the first page of an IEEE519 report by registering named variables and logo images on a
 * Stimulsoft report. The constructor stores the report, one PQ data record and the report
 * settings. Generate registers the measurement and instrument variables first, then adds the
 * company and client logos through ReportImage. Values come from the record's properties, its
 * actual settings and instrument, and from the settings the user entered, such as bus voltage and
 * transformer data. Several values are turned into localized strings before registration, and the
 * report refers to each one by the name it is given here.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.IEEE519.Pages
{
    internal class Page1Generator
    {

        private readonly StiReport _report;
        private readonly IEEE519ReportSettings _reportSettings;

        private readonly PQDataSingleRecord _rec;


        /// <summary>
        /// No argument is checked here, so a null report, record or settings object only fails once
        /// Generate uses it.
        /// </summary>
        public Page1Generator(StiReport report, PQDataSingleRecord rec, IEEE519ReportSettings reportSettings)
        {
            _report = report;
            _rec = rec;
            _reportSettings = reportSettings;
        }

        public void Generate()
        {
           

            RegisterGeneralReportVariables();

          
            var reportLogos = new ReportImage(_report, new PowerView.Common.ImageProcessor());


            // Common
            reportLogos.AddImage(_reportSettings.CompanyLogo, "CompanyLogo");
            reportLogos.AddImage(_reportSettings.ClientLogo, "ClientLogo");

        }    

        private void RegisterGeneralReportVariables()
        {
            // The bus voltage is shown with a volt unit, followed by the label that GetLLLN
            // returns for the calculator's phase type, set as an HTML subscript.
            var nominalVolatage = Presentation.Localization.GetValueWithUnit(_reportSettings.ReportSettingsBusVoltage, Unit.Volts) + Reporting.Common.HtmlHelper.TextSubscript(Presentation.Localization.GetLLLN(_reportSettings.GetCalculator().PhaseType));


            // Every variable is registered with an empty category, under the name the report
            // template binds to.
            _report.Register(new StiVariable("", "Measurement_NominalVoltage", nominalVolatage));
            // Start and stop times are registered as raw values, so their display format is left
            // to the report.
            _report.Register(new StiVariable("", "Measurement_StartTime", _rec.PQRecordProperties.ActualStartTime));
            _report.Register(new StiVariable("", "Measurement_StopTime", _rec.PQRecordProperties.ActualStopTime));
            _report.Register(new StiVariable("", "Measurement_Duration", Presentation.Localization.GetDuration(_rec.PQRecordProperties.Duration)));
            // Shows the record's interval, which is stored in seconds, then a fixed 600-second
            // interval. For example, 60 gives the long form of one minute, a slash, then ten
            // minutes.
            _report.Register(new StiVariable("", "Measurement_Interval", Presentation.Localization.GetDurationLong(TimeSpan.FromSeconds(_rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration)) + " / " + Presentation.Localization.GetDurationLong(TimeSpan.FromSeconds(600))));
            _report.Register(new StiVariable("", "Measurement_Connection", Presentation.Localization.DescribePhaseWiring(_rec.PQRecordProperties.ActualSettingsUsed.PhaseWiring)));
            _report.Register(new StiVariable("", "Measurement_NominalFrequency", new Presentation.RecordInfo.PowerMasterFrequencyDescriptionProvider().GetDescription(_rec.PQRecordProperties.ActualSettingsUsed.NominalFrequency)));

            // A true setting becomes the localized word Included, and false becomes Excluded.
            _report.Register(new StiVariable("", "Measurement_FlaggedData", _reportSettings.ReportSettingsIncludeFlaggedEvents ? Presentation.Localization.GetString("Included") : Presentation.Localization.GetString("Excluded")));

            _report.Register(new StiVariable("", "Measurement_Impedance", Presentation.Localization.GetValueWithUnit(_reportSettings.ReportSettingsTrafoImpedance, Unit.Percent)));

            // The settings number is printed in kilovolt-amps, so a stored 500 reads as 500 kVA
            // rather than 500 VA.
            _report.Register(new StiVariable("", "Measurement_Capacity", Presentation.Localization.GetValueWithUnit(_reportSettings.ReportSettingsTrafoCapac, new UnitInfo(Unit.VoltAmps, UnitPrefix.Kilo))));


            _report.Register(new StiVariable("", "Instrument_Name", _rec.PQRecordProperties.ActualInstrumentUsed.Name));
            _report.Register(new StiVariable("", "Instrument_Model", _rec.PQRecordProperties.ActualInstrumentUsed.Model));
            _report.Register(new StiVariable("", "Instrument_Manufacturer", _rec.PQRecordProperties.ActualInstrumentUsed.Company));
            _report.Register(new StiVariable("", "Instrument_SerialNumber", _rec.PQRecordProperties.ActualInstrumentUsed.SerialNumber));
            _report.Register(new StiVariable("", "Instrument_FW", _rec.PQRecordProperties.ActualInstrumentUsed.FirmwareVersionExtended));
            // The operator is the name of the user running the process, not a value taken from the
            // record.
            _report.Register(new StiVariable("", "Instrument_Operater", Environment.UserName));

            var clampProvider = new ClampDescriptionProvider(_rec.PQRecordProperties);
            // The clamp text is added straight to the dictionary's variable list instead of going
            // through Register like the other variables.
            _report.Dictionary.Variables.Add(new StiVariable("", "Instrument_Clamps", clampProvider.GetDescription()));
        }
    }
}
