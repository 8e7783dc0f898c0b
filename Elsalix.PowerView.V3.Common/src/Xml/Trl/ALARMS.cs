/*
 * Maps an ALARMS element whose single NUM child is kept as text.
 */
namespace Elsalix.PowerView.V3.Common.Xml.Trl
{
	using System.Xml.Serialization;
	
	[XmlRoot(ElementName = "ALARMS")]
	public class ALARMS
	{
		[XmlElement(ElementName = "NUM")]
		public string NUM { get; set; }
	}
}
