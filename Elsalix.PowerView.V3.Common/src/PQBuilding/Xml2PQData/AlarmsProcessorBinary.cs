/*
 * Reads the transitions of a recording, either directly from an .xml file or from a binary file
 * converted to XML. It turns them into alarms and appends these to the first record of an existing
 * PQData.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Alarms.Helpers;
using Elsalix.PowerView.V3.Common.Converters;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    internal class AlarmsProcessorBinary : Base.IProcessor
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
            ProjectTRANSITIONS transitions;
            // The extension check ignores case, so .XML files skip conversion too. Any other
            // extension goes through the converter, which returns the path of the XML it wrote.
            var xmlFilePath = Path.GetExtension(binaryPath).Equals(".xml", StringComparison.InvariantCultureIgnoreCase) 
                ? binaryPath 
                : _binaryToXmlConverter.ConvertAndReturnPath(binaryPath);

            var serializer = _customAlarmsXmlSerializerBuilder.Build();
            using (var stream = new StreamReader(xmlFilePath))
            {
                transitions = serializer.Deserialize(stream).TRANSITIONS;
            }
            
            
            var alarms = _transitionsToAlarmsConverter.Convert(transitions.TRANSITION);
            // pqData must already hold a record at index 0. The new alarms are added after any
            // alarms already there and do not replace them.
            pqData.PQDataRecords[0].PQRecord.PQAlarms.AddRange(alarms);
        }

        
    }
}
