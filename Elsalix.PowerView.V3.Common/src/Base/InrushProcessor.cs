/*
 * Appends an inrush record to existing PQ data from a file. An XML file is read as it is, and any
 * other file is first converted to XML through the injected converter. InrushBuilder then builds
 * the data, using a constructor delegate for PQDataSingleInrushRecordBuilder.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Converters;
using Elsalix.PowerView.V3.Common.PQBuilding;
using Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using Elsalix.PowerView.V3.Common.Xml;
using System;
using System.IO;

namespace Elsalix.PowerView.V3.Common.Base
{
    internal class InrushProcessor : IProcessor
    {
        private readonly IBinaryToXmlConverter _toXmlConverterSpecificFolder;

        internal InrushProcessor(IBinaryToXmlConverter toXmlConverterSpecificFolder)
        {
            _toXmlConverterSpecificFolder = toXmlConverterSpecificFolder;
        }

        public void Process(string path, PQData pqData)
        {
            string tempprocessedPath;
            // The extension check ignores case, and a null extension counts as not XML.
            if (Path.GetExtension(path)?.Equals(".xml", StringComparison.InvariantCultureIgnoreCase) == true)
            {
                tempprocessedPath = path;
            }
            else
            {
                tempprocessedPath = _toXmlConverterSpecificFolder.ConvertAndReturnPath(path);
            }
            // The delegate is built from the listed parameter types, which the builder uses to
            // create single-record builders.
            var transRMSFromBuild = new InrushBuilder(ExpressionTreeConstructorHelper.CreateConstructor(typeof(PQDataSingleInrushRecordBuilder), typeof(ulong), typeof(ProjectUIF_PARAMS), typeof(string), typeof(int), typeof(int), typeof(PowerMasterClampDataBuilder)), tempprocessedPath);

            var pqData1 = transRMSFromBuild.GetPQData();
            // Only the first built record is used. The target pqData must already hold at least
            // one record, whose instrument ID and site are copied onto the new record.
            var pqDataSingleRecord = pqData1.PQDataRecords[0];
            pqDataSingleRecord.PQRecordProperties.InstrumentID = pqData.PQDataRecords[0].PQRecordProperties.InstrumentID;
            pqDataSingleRecord.PQRecordProperties.ActualSiteUsed = pqData.PQDataRecords[0].PQRecordProperties.ActualSiteUsed;
            // The record added is the one just updated, carrying the target's instrument ID and
            // site.
            pqData.PQDataRecords.Add(pqData1.PQDataRecords[0]);
        }
    }
}
