/*
 * Concatenates every frequency block the reader yields for the file version into three
 * index-aligned lists of value, flag and timestamp. These lists become one measurement in the
 * default frequency unit. Progress is reported once per block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.GeneralRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    /// <summary>
    /// Reads the 10-second frequency intervals from the intermediate XML into a single measurement
    /// of the kind the criteria judge these instruments' frequency on (RmsAvgOn), continuing the
    /// read progress from a given offset.
    /// </summary>
    public class Frequency10SIntermediate2Pq
    {
        private readonly Action<CallbackDecorator<System.Xml.Linq.XStreamingElement>.ProgressInfo> _readProgressCallback;
        private readonly int _progressed;
        private readonly int _total;
        private readonly GeneralRecordXmlTextReader _records;
        private readonly FileVersion _fileVersion;

        public Frequency10SIntermediate2Pq(
            string intermediatePath,
            Action<CallbackDecorator<System.Xml.Linq.XStreamingElement>.ProgressInfo> readProgressCallback,
            int progressed,
            int total,
            FileVersion fileVersion)
        {
            _readProgressCallback = readProgressCallback;
            _progressed = progressed;
            _total = total;
            _records = new GeneralRecordXmlTextReader(intermediatePath);
            _fileVersion = fileVersion;
        }

        public PQMeasurement Get()
        {
            // A local copy, so each call counts again from the offset given to the constructor.
            int progressed = _progressed;
            var frequencies = new List<float>();
            var flags = new List<int>();
            var dates = new List<DateTime>();

            // Each block is a sequence of (value, flag, time) tuples. Blocks of 2 and 3 tuples
            // give arrays of length 5 and progress reports of offset+1 and offset+2.
            foreach (var union in _records.GetFrequency10SIntervals(_fileVersion))
            {
                progressed++;
                frequencies.AddRange(union.Select(x => x.Item1));
                flags.AddRange(union.Select(x => x.Item2));
                dates.AddRange(union.Select(x => x.Item3));

                // With no callback, reporting is skipped.
                _readProgressCallback?.Invoke(new CallbackDecorator<System.Xml.Linq.XStreamingElement>.ProgressInfo(progressed, _total, null));
            }

            return new PQMeasurement(
                IntervalType.RmsAvgOn,
                PQConversion.GetDefaultUnit(QuantityType.Frequency),
                frequencies.ToArray(),
                flags.ToArray(),
                dates.ToArray());
        }
    }
}
