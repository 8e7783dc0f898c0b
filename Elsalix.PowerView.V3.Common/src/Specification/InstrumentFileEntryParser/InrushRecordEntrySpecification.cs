/*
 * Recognises an inrush entry by an INR name and an integer second field, and parses it into a
 * FileEntry with only the name and size. No start, stop or record type is assigned here.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class InrushRecordEntrySpecification : FileEntryParserBase
    {
        #region Members

        private readonly ISpecificationParser _parser;

        #endregion

        #region Constructors
        public InrushRecordEntrySpecification(ISpecificationParser parser)
        {
            _parser = parser;
        }
        #endregion

        protected override FileEntry SafeParse(string entry)
        {
            IList<string> parsedList = _parser.GetParsedList(entry);
            string fileName = parsedList[0];
            // This throws on a non-integer size, and IsSatisfiedBy demands that TryParseInt
            // succeed on this field.
            int fileSize = int.Parse(parsedList[1]);

            return new FileEntry
            {
                FileName = fileName,
                FileSize = fileSize
            };
        }

        protected override bool IsSatisfiedBy(string entry)
        {
            var isSatisfied = false;

            // Blank input is rejected first because field 0 is read below without a count check.
            // With SpecificationParser, any non-blank entry yields a first field.
            if (string.IsNullOrEmpty(entry) || string.IsNullOrWhiteSpace(entry))
            {
                return false;
            }

            IList<string> parsedList = _parser.GetParsedList(entry);

            string fileName = parsedList[0];
            var inrushListSpecification = new InrushFileNameSpecification();
            if (inrushListSpecification.IsSatisfiedBy(fileName) == false)
            {
                return false;
            }

            isSatisfied = parsedList.Count > 1 && parsedList[1].TryParseInt(out int fileSize);


            return isSatisfied;
        }
    }
}
