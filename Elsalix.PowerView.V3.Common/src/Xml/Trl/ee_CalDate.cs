/*
 * Maps the ee_CalDate element into six strings. The class is named Ee_CalDate while its root name
 * keeps the lowercase ee_, so the type name and the element name differ in case.
 */
namespace Elsalix.PowerView.V3.Common.Xml.Trl
{
	using System.Xml.Serialization;
	
	[XmlRoot(ElementName="ee_CalDate")]
	public class Ee_CalDate
	{
		[XmlElement(ElementName="year")]
		public string Year { get; set; }
		[XmlElement(ElementName="month")]
		public string Month { get; set; }
		[XmlElement(ElementName="day")]
		public string Day { get; set; }
		[XmlElement(ElementName="hour")]
		public string Hour { get; set; }
		[XmlElement(ElementName="min")]
		public string Min { get; set; }
		[XmlElement(ElementName="sec")]
		public string Sec { get; set; }
	}
}
