/*
 * Recognises and parses a general record listing entry. The fields are: name, integer size, "-" or
 * an integer, a start time, a stop time, an optional interval and an optional virtual file name in
 * field 7. IsSatisfiedBy validates the count, checks the name against
 * GeneralRecordFileNameSpecification and checks the numeric fields. SafeParse reads the fields
 * into a FileEntry tagged RecordType.General. Times that fail to parse become DateTime.MinValue,
 * and an interval that fails to parse becomes 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class GeneralRecordEntrySpecification : FileEntryParserBase
    {
        #region Members

        private readonly ISpecificationParser _parser;

        #endregion

        #region Constructors
        public GeneralRecordEntrySpecification(ISpecificationParser parser)
        {
            _parser = parser;
        }
        #endregion

        protected override bool IsSatisfiedBy(string entry)
        {
            // Null, empty and blank entries return false before the parser runs.
            if (string.IsNullOrEmpty(entry) || string.IsNullOrWhiteSpace(entry))
            {
                return false;
            }

            IList<string> parsedList = _parser.GetParsedList(entry);
            // SafeParse always reads index 3 and, unless the third field is "-", index 4.
            if (parsedList.Count < 4)
            {
                return false;
            }
            string fileName = parsedList[0];
            var specification = new GeneralRecordFileNameSpecification();
            if (specification.IsSatisfiedBy(fileName) == false)
            {
                return false;
            }

            bool isSatisfied = parsedList[1].TryParseLong(out long _);
            if (isSatisfied == false)
            {
                return false;
            }

            // A third field of "-" is accepted; a numeric third field also needs a stop time field.
            isSatisfied = parsedList[2] == "-" || (parsedList[2].TryParseInt(out int _) && parsedList.Count >= 5);
            if (isSatisfied == false)
            {
                return false;
            }

            return true;
        }

        protected override FileEntry SafeParse(string entry)
        {
            IList<string> parsedList = _parser.GetParsedList(entry);
            string fileName = parsedList[0];
            // The size is read as a long, which pairs with the TryParseLong check on field 1.
            long fileSize = long.Parse(parsedList[1]);

            string virtualFileName = string.Empty;
            // Holds the interval in seconds, and stays 0 when the entry has fewer than six fields.
            var records = 0;

            if (!DateTime.TryParse(parsedList[3], CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime start))
            {
                start = DateTime.MinValue;
            }
            DateTime stopDateTime;
            if (parsedList[2] == "-")
            {
                stopDateTime = start;
            }
            else
            {
                if (!DateTime.TryParse(parsedList[4], CultureInfo.InvariantCulture, DateTimeStyles.None, out stopDateTime))
                {
                    stopDateTime = DateTime.MinValue;
                }
            }

            // Field 5 is an interval such as "15 min", which arrives as one field from
            // SpecificationParser only if it was quoted. The code reads 15, and the "min" unit
            // multiplies it by 60 to give 900. A number with no unit, or with a unit that lacks
            // "min", is kept as it is. A non-numeric first part such as "abc" gives 0.
            if (parsedList.Count >= 6)
            {
                string[] dataIntervalStringComponents = parsedList[5].Split(' ');
                if (!int.TryParse(dataIntervalStringComponents[0],  out records))
                {
                    records = 0;
                }
                if (dataIntervalStringComponents.Length > 1)
                {
                    if (dataIntervalStringComponents[1].Contains("min", StringComparison.OrdinalIgnoreCase))
                    {
                        records = records * 60;
                    }
                }

                // Field 6 is never read. The virtual file name comes from field 7 and needs at
                // least eight fields; otherwise it stays empty.
                if (parsedList.Count >= 8)
                {
                    virtualFileName = parsedList[7];
                }
            }
            return new FileEntry
            {
                FileName = fileName,
                FileSize = fileSize,
                Start = start,
                Stop = stopDateTime,
                IntervalSeconds = records,
                RecordType = RecordType.General,
                VirtualFileName = virtualFileName
            };
        }
    }
}
