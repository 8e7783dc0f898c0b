/*
 * Reads an alarm XML file and turns its transition records into PQAlarm objects. Process builds a
 * new serializer from CustomAlarmsXmlSerializerBuilder on every call and deserializes the whole
 * file. It then takes the TRANSITIONS element and passes that element's TRANSITION data to
 * TransitionsToAlarmsConverter, which produces the result. The file reader is closed before
 * conversion starts.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Alarms.Helpers;

namespace Elsalix.PowerView.V3.Common.Alarms
{
  public class AlarmsEntryPointXml
	{
	  private readonly CustomAlarmsXmlSerializerBuilder _customAlarmsXmlSerializerBuilder;
	  private readonly TransitionsToAlarmsConverter _transitionsToAlarmsConverter;

	  public AlarmsEntryPointXml()
		{
		  _customAlarmsXmlSerializerBuilder = new CustomAlarmsXmlSerializerBuilder();
		  _transitionsToAlarmsConverter = new TransitionsToAlarmsConverter();
		}

	  public IEnumerable<PQAlarm> Process(string xmlPath)
		{
			var serializer = _customAlarmsXmlSerializerBuilder.Build();

		  ProjectTRANSITIONS projectXml;
		  using (var reader = new StreamReader(xmlPath))
			{
			  var x = serializer.Deserialize(reader);
			  projectXml = x.TRANSITIONS; 
			}
		  return _transitionsToAlarmsConverter.Convert(projectXml.TRANSITION);
		}
	}
}
