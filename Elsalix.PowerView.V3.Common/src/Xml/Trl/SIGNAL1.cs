/*
 * Maps a SIGNAL1 element, reading its lowercase f and limit children into strings.
 */
namespace Elsalix.PowerView.V3.Common.Xml.Trl
{
	using System.Xml.Serialization;
	
	[XmlRoot(ElementName = "SIGNAL1")]
	public class SIGNAL1
	{
		[XmlElement(ElementName = "f")]
		public string F { get; set; }

		[XmlElement(ElementName = "limit")]
		public string Limit { get; set; }
	}
}
