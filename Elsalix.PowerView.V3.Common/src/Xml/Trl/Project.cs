/*
 * Serves as the XmlSerializer root for a Project document. It holds a file header whose type comes
 * from the Header namespace, the UIF_PARAMS block, and the RECORDS list of transient records.
 */
namespace Elsalix.PowerView.V3.Common.Xml.Trl
{
	using System.Xml.Serialization;
	using Elsalix.PowerView.V3.Common.Xml.Header;

	[XmlRoot(ElementName = "Project")]
	public class Project
	{
		[XmlElement(ElementName = "FILE_HEADER")]
		public ProjectFILE_HEADER FILE_HEADER { get; set; }
		[XmlElement(ElementName = "UIF_PARAMS")]
		public ProjectUIF_PARAMS UIF_PARAMS { get; set; }
		[XmlElement(ElementName = "RECORDS")]
		public RECORDS RECORDS { get; set; }
		/// <summary>
		/// These two properties map the xmlns:xsi and xmlns:xsd declarations on the root element as
		/// plain strings.
		/// </summary>
		[XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
		public string Xsi { get; set; }
		[XmlAttribute(AttributeName = "xsd", Namespace = "http://www.w3.org/2000/xmlns/")]
		public string Xsd { get; set; }
	}
}
