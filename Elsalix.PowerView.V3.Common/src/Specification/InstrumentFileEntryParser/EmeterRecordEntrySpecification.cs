/*
 * Recognises and parses an Emeter listing entry of at least five fields: name, integer size, "-"
 * or an integer, a start time and a stop time. IsSatisfiedBy checks the field count, checks the
 * name against EmeterFileNameSpecification and checks both numeric fields. SafeParse then reads
 * the same fields into a FileEntry tagged RecordType.Emeter. The time fields are not validated, so
 * a time that fails to parse becomes DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class EmeterRecordEntrySpecification : FileEntryParserBase
    {
        #region Members

        private readonly ISpecificationParser _parser;

        #endregion

        #region Constructors
        public EmeterRecordEntrySpecification(ISpecificationParser parser)
        {
            _parser = parser;
        }
        #endregion

        protected override FileEntry SafeParse(string entry)
        {
            IList<string> parsedList = _parser.GetParsedList(entry);
            string fileName = parsedList[0];
            // The size is read as a long, which pairs with the TryParseLong check on the same
            // field in IsSatisfiedBy.
            long fileSize = long.Parse(parsedList[1]);
            // Nothing assigns this again, so every Emeter entry ends up with an empty
            // VirtualFileName.
            string virtualFileName = string.Empty;

            if (!DateTime.TryParse(parsedList[3], CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime start))
            {
                start = DateTime.MinValue;
            }
            DateTime stopDateTime;
            // Example: the fields [name, 4096, "-", start, x] give a Stop equal to Start, and
            // field 4 is never read.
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

            return new FileEntry
            {
                FileName = fileName,
                FileSize = fileSize,
                Start = start,
                Stop = stopDateTime,
                RecordType = RecordType.Emeter,
                VirtualFileName = virtualFileName
            };
        }

        protected override bool IsSatisfiedBy(string entry)
        {
            // Null, empty and blank entries return false before the parser runs.
            if (string.IsNullOrEmpty(entry) || string.IsNullOrWhiteSpace(entry))
            {
                return false;
            }

            IList<string> parsedList = _parser.GetParsedList(entry);
            // Five fields are required because SafeParse reads indexes 3 and 4 without a count
            // check of its own.
            if (parsedList.Count < 5)
            {
                return false;
            }

            string fileName = parsedList[0];
            var emeterSpecification = new EmeterFileNameSpecification();
            if (emeterSpecification.IsSatisfiedBy(fileName) == false)
            {
                return false;
            }

            bool isSatisfied = parsedList[1].TryParseLong(out long _);
            if (isSatisfied == false)
            {
                return false;
            }

            // A third field of "-" is accepted here, so the "-" branch in SafeParse is reached;
            // any other third field must be an integer.
            isSatisfied = parsedList[2] == "-" || parsedList[2].TryParseInt(out int _);
            if (isSatisfied == false)
            {
                return false;
            }

            return isSatisfied;
        }
    }
}
