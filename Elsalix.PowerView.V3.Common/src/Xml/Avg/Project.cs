namespace Elsalix.PowerView.V3.Common.Xml.Avg
{
	using System.Xml.Serialization;
	using Elsalix.PowerView.V3.Common.Xml.Header;

	/// <summary>
	/// Root of an averages file (AVG): the header and the record settings; AvgProcessor reads the
	/// file and keeps nothing of it, so the averages themselves are not mapped.
	/// </summary>
	[XmlRoot(ElementName = "Project")]
	public class Project
	{
		[XmlElement(ElementName = "FILE_HEADER")]
		public ProjectFILE_HEADER FILE_HEADER { get; set; }
		[XmlElement(ElementName = "UIF_PARAMS")]
		public Xml.ProjectUIF_PARAMS UIF_PARAMS { get; set; }
	}
}
