/*
 * Loads alarms from a measurement file into an existing PQData. Process first settles on an XML
 * path, then follows the same route as the XML-only entry point: a serializer from
 * CustomAlarmsXmlSerializerBuilder reads the file, and the TRANSITION data of the TRANSITIONS
 * element goes through TransitionsToAlarmsConverter. The resulting alarms are appended to the data
 * rather than returned.
 */
using System.Collections.Generic;
using System.IO;

using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Alarms.Helpers;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Converters;

namespace Elsalix.PowerView.V3.Common.Alarms
{
	internal class AlarmsProcessorBinary : IProcessor
	{
	  private readonly IBinaryToXmlConverter _binaryToXmlConverter;
	  private readonly CustomAlarmsXmlSerializerBuilder _customAlarmsXmlSerializerBuilder;
	  private readonly TransitionsToAlarmsConverter _transitionsToAlarmsConverter;

	  internal AlarmsProcessorBinary(IBinaryToXmlConverter binaryToXmlConverter)
	  {
		_binaryToXmlConverter = binaryToXmlConverter;
		_customAlarmsXmlSerializerBuilder = new CustomAlarmsXmlSerializerBuilder();
		_transitionsToAlarmsConverter = new TransitionsToAlarmsConverter();
	  }

	  public void Process(string binaryPath, PQData pqData)
		{
		  string xmlPath;
		  // The extension test ignores case, so "log.XML" is read as it is, while "log.bin" first
		  // goes through the injected converter and the path that converter returns is read
		  // instead.
		  if (Path.GetExtension(binaryPath).Equals(".xml", System.StringComparison.InvariantCultureIgnoreCase))
			xmlPath = binaryPath;
		  else
			xmlPath = _binaryToXmlConverter.ConvertAndReturnPath(binaryPath);

				var serializer = _customAlarmsXmlSerializerBuilder.Build();

		  ProjectTRANSITIONS projectXml;
		  using (var reader = new StreamReader(xmlPath))
			{
			  var x= serializer.Deserialize(reader);
			  projectXml = x.TRANSITIONS;
			}

		  IEnumerable<PQAlarm> alarms = _transitionsToAlarmsConverter.Convert(projectXml.TRANSITION);
		  // Alarms go to the first record only, so pqData must already hold at least one record
		  // with its PQRecord and PQAlarms list in place.
		  pqData.PQDataRecords[0].PQRecord.PQAlarms.AddRange(alarms);
		}
	}
}
