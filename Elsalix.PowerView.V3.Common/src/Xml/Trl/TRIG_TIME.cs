/*
 * Maps a TRIG_TIME element into six strings from year to seconds, using the lowercase naming of
 * START_TIME. No value is checked, so a malformed sec survives until it is parsed.
 */
namespace Elsalix.PowerView.V3.Common.Xml.Trl
{
	using System.Xml.Serialization;
	
	[XmlRoot(ElementName = "TRIG_TIME")]
	public class TRIG_TIME
	{
		[XmlElement(ElementName = "year")]
		public string year { get; set; }

		[XmlElement(ElementName = "month")]
		public string month { get; set; }

		[XmlElement(ElementName = "day")]
		public string day { get; set; }

		[XmlElement(ElementName = "hour")]
		public string hour { get; set; }

		[XmlElement(ElementName = "min")]
		public string min { get; set; }

		[XmlElement(ElementName = "sec")]
		public string sec { get; set; }
	}
}
