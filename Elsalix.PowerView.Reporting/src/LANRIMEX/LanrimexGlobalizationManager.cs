using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.LANRIMEX.Resources;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
	public class LanrimexGlobalizationManager : GlobalizationManager
	{
		/// <summary>
		/// Resource keys the report template translates through LanrimexResources. Some keys appear
		/// twice (for example the phase and line names, "MaxDemaLoadCurr" and "Tcd"), so any
		/// consumer that builds a dictionary from this list must tolerate duplicates.
		/// </summary>
		public override string[] GetTextGlobalizedNames()
		{
			return new string[]
			    {
			        "Company",
			        "Name",
			        "Address",
			        "Phone",
			        "Email",
			        "ReportName",
			        "Client",
			        "Measurement",
			        "Objective",
			        "SiteDesc",
			        "StartTime",
			        "StopTime",
			        "Duration",
			        "Interval",
			        "Connection",
			        "BusVoltage",
			        "Frequency",
			        "TranImp",
			        "TranCapa",
			        "MaxDemaLoadCurr",
			        "MaxiShorCircCurr",
			        "InstName",
			        "InstMode",
			        "Manufacturer",
			        "SeriNumb",
			        "FirmVers",
			        "OperName",
			        "CurrClam",
			        "AddiEqui",
			        "LineRS",
			        "LineST",
			        "LineTR",
			        "PhaseR",
			        "PhaseS",
			        "PhaseT",
			        "PhaseN",
			        "PhaseTot",
			        "MeasurementResults",
			        "PoweQualMeasRepo",
			        "PoweAnalMeasResu",
			        "PhaseR",
			        "PhaseS",
			        "PhaseT",
			        "PhaseN",
			        "PhaseTot",
			        "LineRS",
			        "LineST",
			        "LineTR",
			        "Min",
			        "Max",
			        "Angle",
			        "VoltageCriteria",
			        "CurrentCriteria",
			        "IscIl",
			        "Below11th",
			        "_11thTo17th",
			        "_17thTo23rd",
			        "_23rdto35th",
			        "Over35th",
			        "BusVoltagePcc",
			        "Vdd",
			        "Tcd",
			        "HarmJudgCrit",
			        "MaxValue",
			        "ThdTdd",
			        "MonitoringPeriod",
			        "MaxDemaLoadCurr",
			        "VoltTimePlot",
			        "CurrTimePlot",
			        "Value",
			        "Tcd",
			        "Instrument",
			        "CurrWave",
			        "VoltWave",
			        "Time",
			        "Avg",
			        "RelatedRegulations",
					"ActivPoweTimePlot",
					"ReacPoweTimePlot",
					"AppaPoweTimePlot",
					"PoweFactTimePlot",
			    };
		}

		/// <summary>
		/// No images in this report are localized.
		/// </summary>
		public override string[] GetImageGlobalizedNames()
		{
			return new string[] { };
		}

		/// <summary>
		/// Resources are looked up by the LanrimexResources base name in the given culture. Keys
		/// missing from that culture fall back according to the resource manager's normal rules.
		/// </summary>
		public LanrimexGlobalizationManager(System.Globalization.CultureInfo culture)
			: base(LanrimexResources.ResourceManager.BaseName, culture)
		{
		}
	}
}
