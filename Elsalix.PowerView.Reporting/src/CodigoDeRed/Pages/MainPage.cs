/*
 * Fills the report dictionary with the general measurement, transformer and instrument variables,
 * the two logo images and the contact variables. It then disables the "MainPage" template page if
 * the general page setting is off. The variables and logos are registered even when the page is
 * disabled, so they are in the dictionary whatever that setting is. Values come from two sources:
 * the record's properties, which hold the actual settings and instrument used, and the report
 * settings, which supply the bus voltage, transformer data, currents and monitoring period.
 * GetInterval decides the wording of the measurement interval, adding a 5-minute reference
 * whenever the recorded interval is not 300 seconds.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.LANRIMEX.Resources;
using Elsalix.PowerView.Reporting.CodigoDeRed.Resources;
using Elsalix.PowerView.Reporting.Korean.Resources;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.RecordInfo;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
	internal class MainPage : IReportPage
	{
		private readonly CodigoDeRedReportSettings _reportSettings;
		private readonly PQDataSingleRecord _rec;
		private readonly StiReport _report;

		public MainPage(IStiReport report, PQDataSingleRecord rec, CodigoDeRedReportSettings reportSettings)
		{
			// The cast throws InvalidCastException if the report is not a StiReport.
			_report = (StiReport)report;
			_rec = rec;
			_reportSettings = reportSettings;
		}

        public bool IsApplicable => _reportSettings.IncludeGeneralPage;

        public void Register()
		{
			// Registration happens before the applicability check, so disabling the page does not
			// remove these values from the dictionary.
			RegisterGeneralReportVariables();

			// Both logos are added under fixed names, "CompanyLogo" and "ClientLogo", which the
			// template must use.
			AddLogos();

			var contactsProvider = new ReportContactsProvider(_reportSettings);
			_report.Register(contactsProvider.GetVariables());

			// When the page is disabled, only the template page is switched off; nothing
			// registered above is undone.
			if (!IsApplicable)
			{
				_report.Pages["MainPage"].Enabled = IsApplicable;
			}
		}

		private void AddLogos()
		{
			var reportImage = new ReportImage(_report, new PowerView.Common.ImageProcessor());
			reportImage.AddImage(_reportSettings.CompanyLogo, "CompanyLogo");
			reportImage.AddImage(_reportSettings.ClientLogo, "ClientLogo");
		}

		/// <summary>
		/// Returns measurement interval, if it is not 5m interval, adds 5m interval value besides it.
		/// </summary>
		private string GetInterval()
		{
			// Example: 300 seconds gives the plain long duration. 600 seconds fills the
			// CodigoDeRedResources.ReportDuration format with the 600-second duration first and
			// the 300-second duration second.
			if (_rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration == 300)
			{
				return Localization.GetDurationLong(TimeSpan.FromSeconds(_rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration));
			}

			return string.Format(
				CodigoDeRedResources.ReportDuration,
				Localization.GetDurationLong(TimeSpan.FromSeconds(_rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration)),
				Localization.GetDurationLong(TimeSpan.FromSeconds(300)));
		}

		#region Variables

		private void RegisterGeneralReportVariables()
		{
			// The bus voltage setting is divided by 1000 and shown with a kilo prefix. The
			// subscript text comes from GetLLLN for the calculator's phase type.
			string nominalVoltage = Localization.GetValueWithUnit(
				_reportSettings.ReportSettingsBusVoltage / 1000,
				new UnitInfo(Unit.Volts, UnitPrefix.Kilo))
				 + HtmlHelper.TextSubscript(Localization.GetLLLN(_reportSettings.GetCalculator().PhaseType));
			// Nearly all variables are added with an empty category. Their names must match the
			// template's expressions exactly, or the fields stay blank.
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Measurement_NominalVoltage", nominalVoltage));
			_report.Register(new StiVariable(string.Empty, "Measurement_IncludeFlags", _reportSettings.IncludeFlagData.GetDescription()));
			// Start and stop times are stored as raw values, while the duration below is stored as
			// a localized string.
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Measurement_StartTime", _rec.PQRecordProperties.ActualStartTime));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Measurement_StopTime", _rec.PQRecordProperties.ActualStopTime));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Measurement_Duration", Localization.GetDuration(_rec.PQRecordProperties.Duration)));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Measurement_Interval", GetInterval()));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Measurement_Connection", Localization.DescribePhaseWiring(_rec.PQRecordProperties.ActualSettingsUsed.PhaseWiring)));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Measurement_NominalFrequency", new PowerMasterFrequencyDescriptionProvider().GetDescription(_rec.PQRecordProperties.ActualSettingsUsed.NominalFrequency)));
			// The transformer impedance, capacity and load current come from the report settings,
			// not from the record.
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Measurement_Impedance", Localization.GetValueWithUnit(_reportSettings.ReportSettingsTrafoImpedance, Unit.Percent)));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Measurement_Capacity", Localization.GetValueWithUnit(_reportSettings.ReportSettingsTrafoCapac, new UnitInfo(Unit.VoltAmps, UnitPrefix.Kilo))));
			// Measurement_ShortCurrent is the manually entered Isc value from the settings, shown
			// in amps.
			string shortCurrent = Localization.GetValueWithUnit(_reportSettings.ManualIscEntry, Unit.Amps);
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Measurement_ShortCurrent", shortCurrent));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Measurement_LoadCurrent", Localization.GetValueWithUnit(_reportSettings.ReportSettingsMaxLoadCurr, Unit.Amps)));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Instrument_Name", _rec.PQRecordProperties.ActualInstrumentUsed.Name));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Instrument_Model", _rec.PQRecordProperties.ActualInstrumentUsed.Model));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Instrument_Manufacturer", _rec.PQRecordProperties.ActualInstrumentUsed.Company));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Instrument_SerialNumber", _rec.PQRecordProperties.ActualInstrumentUsed.SerialNumber));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Instrument_FW", _rec.PQRecordProperties.ActualInstrumentUsed.FirmwareVersionExtended));
			// The operator shown is the user name of the account running the process, not a value
			// taken from the record.
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Instrument_Operater", Environment.UserName));
            // This unit label uses a Korean resource format string. The two labels after the next
            // pair use Lanrimex resource strings looked up by key.
            _report.Dictionary.Variables.Add(new StiVariable(string.Empty, "ITDD_Perc", string.Format(KoreanResources.ITDDUnit, Localization.GetString("UnitPercent"))));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "VoltagePercent", Localization.GetQuantityTypeUnit(QuantityType.Ud, Unit.Percent, UnitPrefix.None)));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "CurrentPercent", Localization.GetQuantityTypeUnit(QuantityType.Current, Unit.Percent, UnitPrefix.None)));
            _report.Dictionary.Variables.Add(new StiVariable(string.Empty, "ThdTdd", $"{Localization.GetString("THD")} [{Localization.GetUnit(Unit.Percent, UnitPrefix.None)}] / {Localization.GetString("TDD")} [{Localization.GetUnit(Unit.Percent, UnitPrefix.None)}]"));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "HarmonicsUnit",string.Format(LanrimexResources.ResourceManager.GetString("Harmonics"),Localization.GetUnit(Unit.Percent, UnitPrefix.None))));
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "LimitUnit", string.Format(LanrimexResources.ResourceManager.GetString("LimitUnit"),Localization.GetUnit(Unit.Percent, UnitPrefix.None))));
            // The monitoring period uses the settings' times joined by plain ToString, not the
            // record's actual times used for Measurement_StartTime.
            _report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Measurement_MonitoringPeriod", _reportSettings.ActualStartTime.ToString() + " - " + _reportSettings.ActualStopTime.ToString()));

			// The clamp description is built from the record's properties.
			var clampDescProvider = new ClampDescriptionProvider(_rec.PQRecordProperties);
            _report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Instrument_Clamps", clampDescProvider.GetDescription()));
			// Unlike Measurement_Interval, this variable always shows the recorded interval alone,
			// without the 5-minute reference.
			_report.Dictionary.Variables.Add(new StiVariable(string.Empty, "Measurement_IntervalActual", Localization.GetDurationLong(TimeSpan.FromSeconds(_rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration))));
		}

		#endregion
	}
}
