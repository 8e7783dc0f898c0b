/*
 * Maps an INSTRUMENT_DATA element. Eight children are kept as plain strings, and the calibration
 * date is read into a nested Ee_CalDate object, so reading any of its parts needs a null check on
 * Ee_CalDate first.
 */
namespace Elsalix.PowerView.V3.Common.Xml.Trl
{
	using System.Xml.Serialization;
	
	[XmlRoot(ElementName="INSTRUMENT_DATA")]
	public class INSTRUMENT_DATA
	{
		[XmlElement(ElementName="ee_FirmData")]
		public string Ee_FirmData { get; set; }
		[XmlElement(ElementName="ee_SerialNumber")]
		public string Ee_SerialNumber { get; set; }
		[XmlElement(ElementName="ee_CalDate")]
		public Ee_CalDate Ee_CalDate { get; set; }
		[XmlElement(ElementName="ee_Dealer")]
		public string Ee_Dealer { get; set; }
		[XmlElement(ElementName="ee_HardwareVersion")]
		public string Ee_HardwareVersion { get; set; }
		[XmlElement(ElementName="ee_FirmwareVersion")]
		public string Ee_FirmwareVersion { get; set; }
		[XmlElement(ElementName="ee_DocumentationVersion")]
		public string Ee_DocumentationVersion { get; set; }
		/// <summary>
		/// The element names keep their lowercase ee_ and instrument_ prefixes, while the property
		/// names capitalize the first letter.
		/// </summary>
		[XmlElement(ElementName="instrument_MI")]
		public string Instrument_MI { get; set; }
		[XmlElement(ElementName="instrument_name")]
		public string Instrument_name { get; set; }
	}
}
