/*
 * Supplies the shared globalization base class with the EN50160 report's fixed list of text
 * resource key names and an empty list of image key names. The constructor adds no state of its
 * own: it passes the resource base name and culture unchanged to the base constructor.
 */
using System.Globalization;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.EN50160
{
	public class EN50160GlobalizationManager : GlobalizationManager
	{
		/// <summary>
		/// Builds a new array on every call, so a caller that changes the returned array does not
		/// change what later calls return. Entries are used exactly as written, including the
		/// leading underscores.
		/// </summary>
		public override string[] GetTextGlobalizedNames()
		{
			return new string[] {
				"_100T5000", "_10T200", "_10T500", "_120U110", "_200T500", "_3SMeanValu",
				"_40U4", "_40U5", "_500T1000", "_1000T5000", "_500T5000", "_500T6000",
				"_70U40", "_80U70", "_90U80", "AddiEqui", "Address", "Client", "Company",
				"Connection", "Criteria", "CurrClam", "Dips", "DipsOfNomiVolt", "DuraMs",
				"DuraS", "Duration", "EffeMeasPeri", "Email", "EN5016Limi", "EN5016Repo", "EN5016Stan",
				"EN50CompSumm", "FirmVers", "FlagData", "FlicOfInteWeek", "FlicSeve",
				"FlicSeve1", "FreqOfInteWeek", "FreqOfInteWeek1", "Harmonic", "HarmVolt",
				"HarmVolt1", "HystVolt", "InstName", "Instrument", "InteOfNomiVolt",
				"InteOfNomiVolt1", "Interharmonic", "Interrupts", "Interval", "InteThre", "InteVolt",
				"InteVolt1", "L1", "L2", "L3", "LongTermFlicSeve", "Manufacturer", "MeanValuOfThe",
				"MeasMeanRMSValu", "MeasMeanRMSValu1", "SigFrequency1", "SigFrequency2", "MeasMeanRMSValu2", "MeasMeanRMSValu3",
				"MeasMeth", "MeasQuan", "Measured", "Measurement", "Name",
				"NomiFreq", "NomiVolt", "NomiVoltFreq", "NumbOfDipsWith", "NumbOfInteWith", "NumbOfSwelWith",
				"Objective", "OneCyclRMSUpda", "OneCyclRMSUpda1", "OperCond",
				"OperName", "Phone", "PoweFreq", "Requirement", "Requirements", "ResiVoltOfNomi",
				"SeriNumb", "ShorDescOfMeas", "ShorDescOfProb", "Signaling",
				"SignOfEachDay", "SignOfEachDay1", "SignV", "SignV1",
				"SiteDesc", "SitePict", "StarTime", "Status", "StopTime",
				"SuppVoltVari", "Swells", "SwelVoltOfNomi",
				"TInte", "TInte1", "U120", "U5", "UInte", "UVolt", "VoltInteBegiWhen",
				"VoltOfInteWeek", "VoltOfInteWeek1", "VoltOfInteWeek2", "VoltSignAtSign", "VoltSignAtSign1", "VoltUnba", "OpCondi"
				,"SystemType", "L1", "L2", "L3", "LN", "Global", "AdditionalInformation", "EventInfoDisc", "Count", "Transients", "VoltageCriteriaNotAvailable",
				"TanPhi", "TanPhiCompSumm", "TangensOfInteWeek", "TangensOfInteWeek1"  };
		}

		/// <summary>
		/// Returns an empty array rather than null, so callers can enumerate it without a null
		/// check. No image key names are listed.
		/// </summary>
		public override string[] GetImageGlobalizedNames()
		{
			return new string[] { };
		}

		/// <summary>
		/// Forwards the resource base name and culture unchanged to GlobalizationManager.
		/// </summary>
		public EN50160GlobalizationManager(string basename, CultureInfo culture) : base(basename, culture){ }
	}
}
