/*
 * Maps a WAVE_RECORD_PARAMS element. The trigger, level, slope, duration, pretrigger, store mode,
 * channel and interval stay as strings, and the start, trigger and end times are read into nested
 * objects.
 */
namespace Elsalix.PowerView.V3.Common.Xml.Trl
{
	using System.Xml.Serialization;
	
	[XmlRoot(ElementName = "WAVE_RECORD_PARAMS")]
	public class WAVE_RECORD_PARAMS
	{
		[XmlElement(ElementName = "TRIGGER")]
		public string TRIGGER { get; set; }

		[XmlElement(ElementName = "REAL_TRIGGER")]
		public string REAL_TRIGGER { get; set; }

		[XmlElement(ElementName = "LEVEL")]
		public string LEVEL { get; set; }

		[XmlElement(ElementName = "SLOPE")]
		public string SLOPE { get; set; }

		[XmlElement(ElementName = "DURATION")]
		public string DURATION { get; set; }

		[XmlElement(ElementName = "PRETRIGGER")]
		public string PRETRIGGER { get; set; }

		[XmlElement(ElementName = "STORE_MODE")]
		public string STORE_MODE { get; set; }

		[XmlElement(ElementName = "TRIG_CHANNEL")]
		public string TRIG_CHANNEL { get; set; }

		[XmlElement(ElementName = "START_TIME")]
		public START_TIME START_TIME { get; set; }

		[XmlElement(ElementName = "TRIG_TIME")]
		public TRIG_TIME TRIG_TIME { get; set; }

		/// <summary>
		/// INTERVAL sits between TRIG_TIME and END_TIME, and serialization writes elements in
		/// declaration order, so moving this property moves where the element is written.
		/// </summary>
		[XmlElement(ElementName = "INTERVAL")]
		public string INTERVAL { get; set; }

		[XmlElement(ElementName = "END_TIME")]
		public END_TIME END_TIME { get; set; }
	}
}
