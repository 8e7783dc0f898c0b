/*
 * Maps a RECORD_PARAMS element. Most children are kept as raw strings, while the start time and
 * the first and last packet times are read into nested objects that stay null when their element
 * is missing.
 */
namespace Elsalix.PowerView.V3.Common.Xml.Trl
{
	using System.Xml.Serialization;
	
	[XmlRoot(ElementName = "RECORD_PARAMS")]
	public class RECORD_PARAMS
	{
		[XmlElement(ElementName = "TYPE")]
		public string TYPE { get; set; }

		[XmlElement(ElementName = "INTERVAL")]
		public string INTERVAL { get; set; }

		[XmlElement(ElementName = "DURATION")]
		public string DURATION { get; set; }

		[XmlElement(ElementName = "INC_ACTIVE_EVENTS")]
		public string INC_ACTIVE_EVENTS { get; set; }

		[XmlElement(ElementName = "INC_ACTIVE_ALARMS")]
		public string INC_ACTIVE_ALARMS { get; set; }

		[XmlElement(ElementName = "INC_ACTIVE_SIGNALLING")]
		public string INC_ACTIVE_SIGNALLING { get; set; }

		[XmlElement(ElementName = "SIGNALLING_DURATION")]
		public string SIGNALLING_DURATION { get; set; }

		[XmlElement(ElementName = "SIGNALLING_THRESHOLD")]
		public string SIGNALLING_THRESHOLD { get; set; }

		[XmlElement(ElementName = "MANUAL_START")]
		public string MANUAL_START { get; set; }

		/// <summary>
		/// STOP_CAUSE is stored as its raw text, and no mapping to a cause is applied here.
		/// </summary>
		[XmlElement(ElementName = "STOP_CAUSE")]
		public string STOP_CAUSE { get; set; }

		[XmlElement(ElementName = "START_TIME")]
		public START_TIME START_TIME { get; set; }

		/// <summary>
		/// TIME_FIRST_PACKET exposes lowercase property names and TIME_LAST_PACKET PascalCase ones,
		/// though both read the same year-to-sec elements. Code that reads both must use different
		/// property names.
		/// </summary>
		[XmlElement(ElementName = "TIME_FIRST_PACKET")]
		public TIME_FIRST_PACKET TIME_FIRST_PACKET { get; set; }

		[XmlElement(ElementName = "TIME_LAST_PACKET")]
		public TIME_LAST_PACKET TIME_LAST_PACKET { get; set; }

		[XmlElement(ElementName = "PROFILE")]
		public string PROFILE { get; set; }

		[XmlElement(ElementName = "HARM_CONTENT")]
		public string HARM_CONTENT { get; set; }

		[XmlElement(ElementName = "HARM_COMPONENTS")]
		public string HARM_COMPONENTS { get; set; }
	}
}
