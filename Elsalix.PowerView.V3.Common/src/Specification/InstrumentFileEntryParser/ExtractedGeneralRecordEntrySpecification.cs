/*
 * Validates and parses an entry for a general record file: a name, a long size, a third field that
 * is "-" or an integer, start and stop times, and an interval with a unit. IsSatisfiedBy checks
 * the field count, the name, the size and the third field. SafeParse converts the remaining fields
 * leniently, falling back to DateTime.MinValue or zero instead of failing.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

using System;
using System.Globalization;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class ExtractedGeneralRecordEntrySpecification : FileEntryParserBase
    {
        private readonly ISpecificationParser _parser;

        public ExtractedGeneralRecordEntrySpecification(ISpecificationParser parser)
        {
            _parser = parser;
        }

        protected override bool IsSatisfiedBy(string entry)
        {
            if (string.IsNullOrEmpty(entry) || string.IsNullOrWhiteSpace(entry))
            {
                return false;
            }

            var contentList = _parser.GetParsedList(entry);
            // SafeParse reads fields up to index 5, so at least six fields are required.
            if (contentList.Count < 6)
            {
                return false;
            }

            var fileName = contentList[0];
            var fileNameSpecification = new ExtractedGeneralRecordFileNameSpecification();
            if (!fileNameSpecification.IsSatisfiedBy(fileName))
            {
                return false;
            }

            long fileSize;
            if (!contentList[1].TryParseLong(out fileSize))
            {
                return false;
            }

            int unknownProperty;
            // The third field may be a literal "-" instead of an integer, and SafeParse reads that
            // dash as meaning there is no separate stop time.
            if (contentList[2] != "-" && !contentList[2].TryParseInt(out unknownProperty))
            {
                return false;
            }

            return true;
        }

        protected override FileEntry SafeParse(string entry)
        {
            var contentList = _parser.GetParsedList(entry);

            var fileName = contentList[0];
            var fileSize = long.Parse(contentList[1]);
            var virtualFileName = string.Empty;

            DateTime start;
            // Times are parsed with the invariant culture, and a start that cannot be parsed
            // becomes DateTime.MinValue rather than an error.
            if (!DateTime.TryParse(contentList[3], CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
            {
                start = DateTime.MinValue;
            }

            DateTime stop;
            // When the third field is "-", the fifth field is not read, and the entry covers a
            // single instant with stop equal to start.
            if (contentList[2] == "-")
            {
                stop = start;
            }
            else if (!DateTime.TryParse(contentList[4], CultureInfo.InvariantCulture, DateTimeStyles.None, out stop))
            {
                stop = DateTime.MinValue;
            }

            // The sixth field holds a number and a unit separated by a space: "5 min" gives 5 * 60
            // = 300 seconds, while "30 s" stays 30.
            var measDurationFull = contentList[5].Split(' ');
            int measDuration;
            if (!int.TryParse(measDurationFull[0], out measDuration))
            {
                measDuration = 0;
            }

            if (measDurationFull[1].Contains("min", StringComparison.OrdinalIgnoreCase))
            {
                measDuration *= 60;
            }

            // When an eighth field is present it names a virtual file; otherwise VirtualFileName
            // stays empty.
            if (contentList.Count >= 8)
            {
                virtualFileName = contentList[7];
            }
            
            return new FileEntry
            {
                FileName = fileName,
                FileSize = fileSize,
                Start = start,
                Stop = stop,
                IntervalSeconds = measDuration,
                RecordType = Common.Enumeration.RecordType.General,
                VirtualFileName = virtualFileName
            };
        }
    }
}
