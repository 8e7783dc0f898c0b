namespace Elsalix.PowerView.V3.Common.Xml.Inl
{
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using Elsalix.PowerView.V3.Common.Xml.Header;

	/// <summary>
	/// Root of an inrush list file (INL): the header, the record settings and one INRUSH_RECORD
	/// per inrush the instrument detected.
	/// </summary>
	[XmlRoot(ElementName = "Project")]
	public class Project
	{
		[XmlElement(ElementName = "FILE_HEADER")]
		public ProjectFILE_HEADER FILE_HEADER { get; set; }
		[XmlElement(ElementName = "UIF_PARAMS")]
		public Xml.ProjectUIF_PARAMS UIF_PARAMS { get; set; }
		[XmlElement(ElementName = "RECORDS")]
		public RECORDS RECORDS { get; set; }
	}

	public class RECORDS
	{
		[XmlElement(ElementName = "INRUSH_RECORD")]
		public List<INRUSH_RECORD> INRUSH_RECORD { get; set; }
	}

	/// <summary>One inrush: its start, the channel that triggered it and the highest current.</summary>
	public class INRUSH_RECORD
	{
		[XmlElement(ElementName = "START_TIME")]
		public TimeStructure START_TIME { get; set; }
		[XmlElement(ElementName = "CHANNEL")]
		public string CHANNEL { get; set; }
		[XmlElement(ElementName = "MAX_I")]
		public string MAX_I { get; set; }
	}
}
