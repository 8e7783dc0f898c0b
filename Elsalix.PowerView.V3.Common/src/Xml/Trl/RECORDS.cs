/*
 * Holds the transient records, each listed directly under RECORDS with no wrapper element around
 * the list.
 */
namespace Elsalix.PowerView.V3.Common.Xml.Trl
{
	using System.Collections.Generic;
	using System.Xml.Serialization;
	
	[XmlRoot(ElementName = "RECORDS")]
	public class RECORDS
	{
		[XmlElement(ElementName = "TRANSIENT_RECORD")]
		public List<TRANSIENT_RECORD> TRANSIENT_RECORD { get; set; }
	}
}
