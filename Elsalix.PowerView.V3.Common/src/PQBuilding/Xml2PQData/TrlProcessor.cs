/*
 * Reads the transient list of a recording, either from an .xml file or from a binary file
 * converted to XML. It adds one PQTransient per TRANSIENT_RECORD to the first record of the given
 * PQData, with start, end and trigger times, the trigger channel and the level.
 */
using System;
using System.Globalization;
using Elsalix.PowerView.PQ;
using PV = Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.V3.Common.Converters;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.Deserializers;
using System.IO;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Xml.Trl;
using Project = Elsalix.PowerView.V3.Common.Xml.Trl.Project;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    internal class TrlProcessor : IProcessor
    {
        private readonly IBinaryToXmlConverter _binary2XmlConverter;
        public TrlProcessor(IBinaryToXmlConverter binary2Xml)
        {
            _binary2XmlConverter = binary2Xml;
        }
        public void Process(string binaryPath, PQData pqData)
        {
            var extension = Path.GetExtension(binaryPath);
            var xmlFilePath = extension != null && extension.Equals(".xml", StringComparison.InvariantCultureIgnoreCase)
                ? binaryPath
                : _binary2XmlConverter.ConvertAndReturnPath(binaryPath);
            var deserializer = new TrlDeserializer(xmlFilePath);
            var transients = deserializer.Deserialize();

            foreach (var transient in transients.RECORDS.TRANSIENT_RECORD)
            {
                var pqTransient = new PQTransient();
                pqTransient.StartTime = transient.UIF_PARAMS.TRANSIENTS_RECORD_PARAMS.START_TIME.ConvertTimeStructure();
                pqTransient.EndTime = transient.UIF_PARAMS.TRANSIENTS_RECORD_PARAMS.END_TIME.ConvertTimeStructure();
                pqTransient.TriggerTime =
                    transient.UIF_PARAMS.TRANSIENTS_RECORD_PARAMS.TRIG_TIME.ConvertTimeStructure();
                // REAL_TRIGGER is parsed with int.Parse, so a missing or non-numeric value throws
                // and leaves only the transients added so far. The number is cast to the enum
                // without any range check.
                pqTransient.TransientTriggerChannel =
                    (PV.TransientTriggerChannel) int.Parse(transient.UIF_PARAMS.TRANSIENTS_RECORD_PARAMS.REAL_TRIGGER);
                // Unlike the trigger, an unparsable MAX_VAL does not throw but leaves Level at 0.
                // It is read with invariant culture.
                double.TryParse(transient.UIF_PARAMS.TRANSIENTS_RECORD_PARAMS.MAX_VAL, NumberStyles.Float, CultureInfo.InvariantCulture, out var max_val);
                pqTransient.Level = max_val;

                // Transients are appended after any already present, and pqData must already have
                // a record at index 0.
                pqData.PQDataRecords[0].PQRecord.PQTransients.Add(pqTransient);
            }
        }
    }
}
