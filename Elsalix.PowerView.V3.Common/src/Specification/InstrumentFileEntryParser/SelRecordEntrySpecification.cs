/*
 * Recognises an entry by its first field alone: a name with an extension that
 * SelRecordFileNameSpecification accepts. It then parses the entry into a FileEntry with the name
 * and size. IsSatisfiedBy does not validate the size field, and SafeParse tolerates a non-numeric
 * size.
 */
using System.Collections.Generic;
using System.IO;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class SelRecordEntrySpecification : FileEntryParserBase
    {
        #region Members

        private readonly ISpecificationParser _parser;

        #endregion

        #region Constructors

        public SelRecordEntrySpecification(ISpecificationParser parser)
        {
            _parser = parser;
        }
        #endregion

        protected override FileEntry SafeParse(string entry)
        {
            IList<string> parsedList = _parser.GetParsedList(entry);
            string fileName = parsedList[0];
            //empty file that is copied contains zero size
            int.TryParse(parsedList[1], out int fileSize);
            // fileSize is 0 when the second field is not an integer; for example, "-" gives a size
            // of 0.
            return new FileEntry
            {
                FileName = fileName,
                FileSize = fileSize
            };
        }

        protected override bool IsSatisfiedBy(string entry)
        {
            IList<string> parsedList = _parser.GetParsedList(entry);
            if (parsedList.Count <= 0) return false;

            string fileName = parsedList[0];
            if (string.IsNullOrEmpty(Path.GetExtension(fileName))) return false;

            var trlFileSpecification = new SelRecordFileNameSpecification();
            // The double negation leaves the name match unchanged, so acceptance depends only on
            // the file name.
            return !!trlFileSpecification.IsSatisfiedBy(fileName);
        }
    }
}
