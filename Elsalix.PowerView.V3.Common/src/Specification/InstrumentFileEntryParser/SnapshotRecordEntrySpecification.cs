/*
 * Recognises and parses a snapshot listing entry of at least four fields: an SNP name, an integer
 * size, an integer third field and a timestamp in field 3. IsSatisfiedBy checks all four fields.
 * SafeParse builds a FileEntry tagged RecordType.Snapshot that covers a fixed 200 ms window
 * starting at that timestamp.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class SnapshotRecordEntrySpecification : FileEntryParserBase
    {
        #region Members

        private readonly ISpecificationParser _parser;

        #endregion

        #region Constructors
        public SnapshotRecordEntrySpecification(ISpecificationParser parser)
        {
            _parser = parser;
        }
        #endregion

        protected override FileEntry SafeParse(string entry)
        {
            IList<string> parsedList = _parser.GetParsedList(entry);
            string fileName = parsedList[0];
            int fileSize = int.Parse(parsedList[1]);

            // This uses the same invariant culture and default styles as the TryParse check in
            // IsSatisfiedBy, so a timestamp that was accepted there parses here too.
            DateTime timeStamp = DateTime.Parse(parsedList[3], CultureInfo.InvariantCulture);

            // Example: a timestamp of 12:00:00.000 gives a Start of 12:00:00.000 and a Stop of
            // 12:00:00.200.
            return new FileEntry
            {
                FileName = fileName,
                FileSize = fileSize,
                Start = timeStamp,
                Stop = timeStamp.AddMilliseconds(200),
                RecordType = RecordType.Snapshot
            };
        }

        protected override bool IsSatisfiedBy(string entry)
        {
            if (string.IsNullOrEmpty(entry) || string.IsNullOrWhiteSpace(entry))
            {
                return false;
            }
            IList<string> parsedList = _parser.GetParsedList(entry);
            // Four fields are needed because SafeParse reads field 3. The third field is validated
            // but never read.
            if (parsedList.Count < 4)
            {
                return false;
            }

            string fileName = parsedList[0];
            // Here the SNP name is checked with the REC ending, while bitmap snapshots use the BMP
            // ending.
            var specification = new SnapshotRecordFileNameSpecification();
            if (specification.IsSatisfiedBy(fileName) == false)
            {
                return false;
            }

            bool isSatisfied = parsedList[1].TryParseInt(out int _);
            if (isSatisfied == false)
            {
                return false;
            }

            isSatisfied = DateTime.TryParse(parsedList[3], CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime _);
            if (isSatisfied == false)
            {
                return false;
            }

            isSatisfied = parsedList[2].TryParseInt(out int _);
            if (isSatisfied == false)
            {
                return false;
            }

            return true;
        }
    }
}
