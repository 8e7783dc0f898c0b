/*
 * Pairs a record name, read from the lowercase name element, with that record's own UIF_PARAMS
 * block.
 */
namespace Elsalix.PowerView.V3.Common.Xml.Trl
{
	using System.Xml.Serialization;
	
	[XmlRoot(ElementName = "TRANSIENT_RECORD")]
	public class TRANSIENT_RECORD
	{
		[XmlElement(ElementName = "name")]
		public string Name { get; set; }

		[XmlElement(ElementName = "UIF_PARAMS")]
		public ProjectUIF_PARAMS UIF_PARAMS { get; set; }
	}
}
