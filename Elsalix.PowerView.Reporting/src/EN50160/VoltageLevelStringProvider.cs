/*
 * Provides report variables that depend on the voltage level and power direction. These are a
 * short localized voltage-level label, a set of standard section references, and the consumed or
 * generated label for tan phi. Each section reference is a fixed clause number prefixed with a
 * chapter digit chosen by voltage level, then formatted into a resource string. The values are
 * fixed at construction, so each enumeration yields the same variables in the same order.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Resources;
using Stimulsoft.Report.Dictionary;
using static Elsalix.PowerView.PQ.En50160ReportParameters;
using static Elsalix.PowerView.PQ.EN50160DefaultCriteriaProvider;

namespace Elsalix.PowerView.Reporting.EN50160
{

	internal class VoltageLevelStringProvider : IReportVariableProvider
	{
		private readonly VoltageType _voltageType;
		private readonly Direction _direction;

		public VoltageLevelStringProvider(VoltageType voltageType, Direction direction)
		{
			_voltageType = voltageType;
			_direction = direction;
		}

		public IEnumerable<StiVariable> GetVariables()
		{
			yield return new StiVariable("Measurement_Limits", GetVoltageTypeString(_voltageType));

			// The chapter digit is the same for every section below, so only the voltage level
			// moves the references between chapters.
			var prefix = GetPrefix();
			yield return new StiVariable("Section_PowerFrequency", GetSection(prefix, "2.1"));
			yield return new StiVariable("Section_SupplyVoltageVariations", GetSection(prefix, "2.2"));
			yield return new StiVariable("Section_Plt", GetSection(prefix, "2.3.2"));
			yield return new StiVariable("Section_VoltageUnbalance", GetSection(prefix, "2.4"));
			yield return new StiVariable("Section_HarmonicsVoltage", GetSection(prefix, "2.5"));
			// Interharmonics is the only section formatted with the informative template instead
			// of the normal one.
			yield return new StiVariable("Section_InterharmonicsVoltage_Info", GetSectionInformative(prefix, "2.6"));
			yield return new StiVariable("Section_Signalling", GetSection(prefix, "2.7"));
			yield return new StiVariable("Section_Dip", GetSection(prefix, "3.2.4"));
			yield return new StiVariable("Section_Swell", GetSection(prefix, "3.2.6"));
			yield return new StiVariable("Section_Interruption", GetSection(prefix, "3.1"));
			
			// Any direction other than Consumed gets the Generated label.
			var tanPhi = _direction == Direction.Consumed ? ReportingResources.Consumed : ReportingResources.Generated;
			yield return new StiVariable("TanPhiMeasured", tanPhi);
		}

		private static string GetSection(string prefix, string postfix)
		{
			var sectionNumber = prefix + "." + postfix;
			return string.Format(EN50160Resources.Section, sectionNumber);
		}

		private static string GetSectionInformative(string prefix, string postfix)
		{
			var sectionNumber = prefix + "." + postfix;
			// Same numbering as GetSection, but formatted with the SectionInfo resource.
			return string.Format(EN50160Resources.SectionInfo, sectionNumber);
		}

		private string GetPrefix()
		{
			switch (_voltageType)
			{
				case VoltageType.VoltageLow:
					return "4";
				case VoltageType.VoltageMedium:
					return "5";
				case VoltageType.VoltageHigh:
				// Any voltage type other than low or medium falls through to the high-voltage
				// chapter "6".
				default:
					return "6";
			}
		}

		private static string GetVoltageTypeString(VoltageType type)
		{
			switch (type)
			{
				case VoltageType.VoltageLow:
					return Localization.GetString("LowVoltShort");
				case VoltageType.VoltageMedium:
					return Localization.GetString("MedVoltShort");
				case VoltageType.VoltageHigh:
				// An unrecognized voltage type gets the high-voltage label, matching the chapter
				// default in GetPrefix.
				default:
					return Localization.GetString("HighVoltShort");
			}
		}
	}
}
