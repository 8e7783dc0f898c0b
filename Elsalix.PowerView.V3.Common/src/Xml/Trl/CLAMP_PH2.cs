/*
 * Maps a CLAMP_PH2 element into twelve string properties that match the other clamp types. Each
 * value arrives as the element's text, so any numeric use needs parsing by the caller.
 */
namespace Elsalix.PowerView.V3.Common.Xml.Trl
{
	using System.Xml.Serialization;
	
	[XmlRoot(ElementName = "CLAMP_PH2")]
	public class CLAMP_PH2
	{
		[XmlElement(ElementName = "TYPE_IND")]
		public string TYPE_IND { get; set; }

		[XmlElement(ElementName = "NAME")]
		public string NAME { get; set; }

		[XmlElement(ElementName = "TYPE")]
		public string TYPE { get; set; }

		[XmlElement(ElementName = "RANGE")]
		public string RANGE { get; set; }

		[XmlElement(ElementName = "A_NA_V")]
		public string A_NA_V { get; set; }

		[XmlElement(ElementName = "CURRENT_RANGE")]
		public string CURRENT_RANGE { get; set; }

		[XmlElement(ElementName = "PARALLEL_FEEDERS")]
		public string PARALLEL_FEEDERS { get; set; }

		[XmlElement(ElementName = "WIRES_NUM")]
		public string WIRES_NUM { get; set; }

		[XmlElement(ElementName = "TRAFO")]
		public string TRAFO { get; set; }

		[XmlElement(ElementName = "TRAFO_PRIM_I")]
		public string TRAFO_PRIM_I { get; set; }

		[XmlElement(ElementName = "TRAFO_SEC_I")]
		public string TRAFO_SEC_I { get; set; }

		/// <summary>
		/// An empty AUTORANGE element yields an empty string, while an absent one leaves null, so
		/// callers must handle both.
		/// </summary>
		[XmlElement(ElementName = "AUTORANGE")]
		public string AUTORANGE { get; set; }
	}
}
