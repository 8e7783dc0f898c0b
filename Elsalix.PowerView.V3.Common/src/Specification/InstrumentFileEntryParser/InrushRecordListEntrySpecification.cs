/*
 * Recognises an inrush list entry whose name InrushGeneralListFileNameSpecification accepts and
 * whose second field is an integer. It turns such an entry into a FileEntry that carries only the
 * name and size.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class InrushRecordListEntrySpecification : FileEntryParserBase
    {
        #region Members

        private readonly ISpecificationParser _parser;

        #endregion

        #region Constructors
        public InrushRecordListEntrySpecification(ISpecificationParser parser)
        {
            _parser = parser;
        }
        #endregion

        protected override FileEntry SafeParse(string entry)
        {
            IList<string> parsedList = _parser.GetParsedList(entry);
            string fileName = parsedList[0];
            // int.Parse throws for a non-integer size, which IsSatisfiedBy screens out with
            // TryParseInt.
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

            // Null, empty or blank input returns false before any parsing.
            if (string.IsNullOrEmpty(entry) || string.IsNullOrWhiteSpace(entry))
            {
                return false;
            }

            // Fields are indexed up to 1, so an entry with a single field returns false below.
            IList<string> parsedList = _parser.GetParsedList(entry);

            string fileName = parsedList[0];
            // The name is checked before the size, so a wrong name fails even when the size field
            // is valid.
            var inrushListSpecification = new InrushGeneralListFileNameSpecification();
            if (inrushListSpecification.IsSatisfiedBy(fileName) == false)
            {
                return false;
            }

            isSatisfied = parsedList.Count > 1 && parsedList[1].TryParseInt(out int _);
            return isSatisfied;
        }


    }
}
