/*
 * Implements the two steps that BinToPQDataTemplate runs. The first converts a binary recording to
 * an intermediate XML file, and the second builds PQData from that XML with the factory chosen by
 * record type. The second step also stamps the resulting record with where it came from and who
 * loaded it.
 */
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Converters;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel;
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class BinToPQDataProcess : IBinToPQDataProcess
    {
        private readonly RecordType _recordType;
        private readonly ProgressCallbacksParams _callbacksParams;
        private readonly IBinaryToXmlConverter _bin2Xml;
        private readonly string _tmpDir;
        /// <summary>
        /// Stored as OriginalPath on the record. It is kept apart from the paths that either step
        /// receives.
        /// </summary>
        private readonly string _originalPath;


        public BinToPQDataProcess(
            RecordType recordType, 
            string originalPath,
            ProgressCallbacksParams callbacksParams, 
            IBinaryToXmlConverter bin2Xml, 
            string tmpDir)
        {
            _recordType = recordType;
            _callbacksParams = callbacksParams;
            _bin2Xml = bin2Xml;
            _tmpDir = tmpDir;
            _originalPath = originalPath;
        }

        public string FromBinToInterXml(string binaryPath)
        {
            return _bin2Xml.ConvertAndReturnPath(binaryPath);
        }

        public PQData FromInterXmlToPQData(string xmlPath)
        {
            var builder  = new Xml2PQDataFactory(_recordType, xmlPath, _callbacksParams, _tmpDir);
            var pqData =  builder.Create().GetPQData();
            // Only the first record is stamped. DateDownloaded uses local time and DownloadedBy
            // takes the name of the user running the process.
            var pqDataRecord = pqData.PQDataRecords[0];
            pqDataRecord.PQRecordProperties.OriginalPath = _originalPath;
            pqDataRecord.PQRecordProperties.BinaryFileFolder = _tmpDir;
            pqDataRecord.PQRecordProperties.DownloadedBy = Environment.UserName;
            pqDataRecord.PQRecordProperties.DateDownloaded = DateTime.Now;
            
            return pqData;
        }
    }


}
