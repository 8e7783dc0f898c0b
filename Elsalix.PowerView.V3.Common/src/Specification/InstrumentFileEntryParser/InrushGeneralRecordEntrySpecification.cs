/*
 * Recognises and parses an inrush general entry whose name InrushGeneralFileNameSpecification
 * accepts and whose second field is an integer size. SafeParse builds a FileEntry tagged
 * RecordType.InrushXt. It reads start and stop times from fields 3 and 4 only when those fields
 * are present. The third field is neither checked nor read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class InrushGeneralRecordEntrySpecification : FileEntryParserBase
    {
        #region Members

        private readonly ISpecificationParser _parser;

        #endregion

        #region Constructors
        public InrushGeneralRecordEntrySpecification(ISpecificationParser parser)
        {
            _parser = parser;
        }
        #endregion

        protected override FileEntry SafeParse(string entry)
        {
            IList<string> parsedList = _parser.GetParsedList(entry);
            string fileName = parsedList[0];
            // int.Parse pairs with the TryParseInt check on the same field in IsSatisfiedBy.
            int fileSize = int.Parse(parsedList[1]);

            // new DateTime() equals DateTime.MinValue, so a short entry and an unparseable time
            // give the same Start and Stop.
            DateTime startDateTime = new DateTime();
            DateTime stopDateTime = new DateTime();
            // Indexes 3 and 4 are read only when at least five fields exist.
            if (parsedList.Count > 4)
            {
                if (!DateTime.TryParse(parsedList[3], CultureInfo.InvariantCulture, DateTimeStyles.None, out startDateTime))
                {
                    startDateTime = DateTime.MinValue;
                }
                if (!DateTime.TryParse(parsedList[4], CultureInfo.InvariantCulture, DateTimeStyles.None, out stopDateTime))
                {
                    stopDateTime = DateTime.MinValue;
                }
            }

            return new FileEntry
            {
                FileName = fileName,
                FileSize = fileSize,
                Start = startDateTime,
                Stop = stopDateTime,
                RecordType = RecordType.InrushXt
            };
        }

        protected override bool IsSatisfiedBy(string entry)
        {
            // Blank input must be rejected first because parsedList[0] is read below with no count
            // check. With SpecificationParser, any non-blank entry yields at least one field.
            if (string.IsNullOrEmpty(entry) || string.IsNullOrWhiteSpace(entry))
            {
                return false;
            }

            IList<string> parsedList = _parser.GetParsedList(entry);

            string fileName = parsedList[0];
            var specification = new InrushGeneralFileNameSpecification();
            if (specification.IsSatisfiedBy(fileName) == false)
            {
                return false;
            }

            // Needs at least two fields. Fewer fields return false.
            bool isSatisfied = parsedList.Count > 1 && parsedList[1].TryParseInt(out int _);

            return isSatisfied;
        }
    }
}
