/*
 * Groups one SIGNAL1 child and one SIGNAL2 child, and either stays null if its element is absent.
 */
namespace Elsalix.PowerView.V3.Common.Xml.Trl
{
	using System.Xml.Serialization;
	
	[XmlRoot(ElementName = "SIGNALING")]
	public class SIGNALING
	{
		[XmlElement(ElementName = "SIGNAL1")]
		public SIGNAL1 SIGNAL1 { get; set; }

		[XmlElement(ElementName = "SIGNAL2")]
		public SIGNAL2 SIGNAL2 { get; set; }
	}
}
