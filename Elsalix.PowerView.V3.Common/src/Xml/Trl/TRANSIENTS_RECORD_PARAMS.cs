namespace Elsalix.PowerView.V3.Common.Xml.Trl
{
	using System.Xml.Serialization;
	
	[XmlRoot(ElementName = "TRANSIENTS_RECORD_PARAMS")]
	public class TRANSIENTS_RECORD_PARAMS
	{
		[XmlElement(ElementName = "TRIGGER")]
		public string TRIGGER { get; set; }

		[XmlElement(ElementName = "REAL_TRIGGER")]
		public string REAL_TRIGGER { get; set; }

		[XmlElement(ElementName = "TRIGGER_TYPE")]
		public string TRIGGER_TYPE { get; set; }

		[XmlElement(ElementName = "LEVEL_U")]
		public string LEVEL_U { get; set; }

		[XmlElement(ElementName = "ENV_U")]
		public string ENV_U { get; set; }

		[XmlElement(ElementName = "LEVEL_UN")]
		public string LEVEL_UN { get; set; }

		[XmlElement(ElementName = "ENV_UN")]
		public string ENV_UN { get; set; }

		[XmlElement(ElementName = "LEVEL_I")]
		public string LEVEL_I { get; set; }

		[XmlElement(ElementName = "ENV_I")]
		public string ENV_I { get; set; }

		[XmlElement(ElementName = "LEVEL_IN")]
		public string LEVEL_IN { get; set; }

		[XmlElement(ElementName = "ENV_IN")]
		public string ENV_IN { get; set; }

		[XmlElement(ElementName = "STORE_MODE")]
		public string STORE_MODE { get; set; }

		[XmlElement(ElementName = "TRIG_CHANNEL")]
		public string TRIG_CHANNEL { get; set; }

		/// <summary>
		/// Each time is held as a single object, not an array, so a caller needs one null check per
		/// time rather than a loop.
		/// </summary>
		[XmlElement(ElementName = "START_TIME")]
		public START_TIME START_TIME { get; set; }

		[XmlElement(ElementName = "TRIG_TIME")]
		public TRIG_TIME TRIG_TIME { get; set; }

		[XmlElement(ElementName = "END_TIME")]
		public END_TIME END_TIME { get; set; }
	}
}
