/*
 * Turns an inrush list file into PQInrush entries on PQData that already exists. A path with a
 * .xml extension in any letter case is read as it is; any other path first goes through the
 * binary-to-XML converter, and the path it returns is read. Each INRUSH_RECORD supplies a start
 * time, a trigger channel cast from the parsed CHANNEL, and the maximum current as a line-phase
 * InrushArms scalar. pqData must already hold at least one record, since index 0 is used.
 */
using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Converters;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.Deserializers;
using System.IO;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Xml.Inl;
using Project = Elsalix.PowerView.V3.Common.Xml.Inl.Project;
using PV = Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    internal class InrushGeneralListProcessor: IProcessor
    {
        private readonly IBinaryToXmlConverter _binary2XmlConverter;
        public InrushGeneralListProcessor(IBinaryToXmlConverter binary2Xml)
        {
            _binary2XmlConverter = binary2Xml;
        }
        public void Process(string binaryPath, PQData pqData)
        {
            var extension = Path.GetExtension(binaryPath);
            // For example, list.XML is read directly, while list.bin is converted first.
            var xmlFilePath = extension != null && extension.Equals(".xml", StringComparison.InvariantCultureIgnoreCase)
                ? binaryPath
                : _binary2XmlConverter.ConvertAndReturnPath(binaryPath);
            // Reads the inrush list XML after an optional binary-to-XML step.
            var deserializer = new InlDeserializer(xmlFilePath);
            var inrushes = deserializer.Deserialize();

            foreach (var inrush in inrushes.RECORDS.INRUSH_RECORD)
            {
                // A failed parse leaves channel and maxI at 0 instead of skipping the entry.
                SystemExtensions.TryParseInt(inrush.CHANNEL, out var channel);
                SystemExtensions.TryParseDouble(inrush.MAX_I, out var maxI);
                // The cast to TrigInlChannel does not check that the number is a defined member,
                // so any parsed value, including 0 from a failed parse, is stored.
                var inrushEntry = new PQInrush()
                {
                    StartTime = inrush.START_TIME.ConvertTimeStructure(),
                    TrigChannel = (PV.TrigInlChannel) channel,
                    ScalarValue = new ScalarValue(
                        new QuantityInfo(QuantityType.InrushArms, PhaseType.Line), maxI)
                };
                // Entries are added to the first record in XML order, with no sorting.
                pqData.PQDataRecords[0].PQRecord.PQInrushList.Add(inrushEntry);
            }
            
        }
    }
}
