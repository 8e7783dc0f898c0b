/*
 * Reads the RVC records of a recording, converting a binary file to XML unless it already has an
 * .xml extension. It adds one PQRvc per RVC_RECORD to the first record of the given PQData, with
 * phase, DU_MAX, DU_SS, start time and an end time derived from the duration.
 */
using System.Globalization;
using Elsalix.PowerView.V3.Common.Converters;
using Elsalix.PowerView.V3.Common.Xml.Deserializers;
using System;
using System.CodeDom.Compiler;
using System.IO;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Xml.RvcRecord;
using Project = Elsalix.PowerView.V3.Common.Xml.RvcRecord.Project;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    internal class RvcProcessor: IProcessor
    {
        private readonly IBinaryToXmlConverter _binaryToXmlConverter;
        internal RvcProcessor(IBinaryToXmlConverter binaryToXmlConverter)
        {
            _binaryToXmlConverter = binaryToXmlConverter;
        }
        public void Process(string binaryPath, PQData pqData)
        {
            var extension = Path.GetExtension(binaryPath);
            var xmlFilePath = extension != null && extension.Equals(".xml", StringComparison.InvariantCultureIgnoreCase)
                ? binaryPath
                : _binaryToXmlConverter.ConvertAndReturnPath(binaryPath);
            var deserializer = new RvcDeserializer(xmlFilePath);
            var result = deserializer.Deserialize();
            // Items is indexed by position, so the records section must be the third entry and of
            // type ProjectRECORDS.
            var items = result.Items[2] as ProjectRECORDS;
            foreach (var item in items.RVC_RECORD)
            {
                var pqRecord = new PQRvc();
                
                // Each failed TryParse leaves 0, so an unreadable PHASE, DU_MAX, DU_SS or DURATION
                // becomes 0. The doubles are parsed with invariant culture, so the decimal
                // separator must be a period.
                int.TryParse(item.PHASE, out var phase);
                pqRecord.PhaseNo = (byte)phase;
                double.TryParse(item.DU_MAX, NumberStyles.Float, CultureInfo.InvariantCulture, out var du_max);
                pqRecord.DuMax = du_max;
                double.TryParse(item.DU_SS, NumberStyles.Float, CultureInfo.InvariantCulture, out var du_ss);
                pqRecord.DuSs = du_ss;
                pqRecord.StartTime = item.RVC_START_TIME.ConvertTimeStructure();
                double.TryParse(item.DURATION, NumberStyles.Float, CultureInfo.InvariantCulture, out var duration);
                // DURATION is in seconds: "0.25" gives an EndTime 250 ms after StartTime.
                TimeSpan t = TimeSpan.FromSeconds(duration);
                pqRecord.EndTime = pqRecord.StartTime + t;
                pqRecord.UnitInfo = new UnitInfo(Unit.Percent);
                // pqData must already have a record at index 0, and each group is appended after
                // any already present.
                pqData.PQDataRecords[0].PQRecord.PQRvcGroups.Add(pqRecord);
            }
        }
    }
}
