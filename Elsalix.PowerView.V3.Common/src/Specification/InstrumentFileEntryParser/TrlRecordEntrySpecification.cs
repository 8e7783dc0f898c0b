/*
 * Recognises a listing entry for a TRL file and reads it into a FileEntry holding only the name
 * and size. IsSatisfiedBy uses the injected parser's fields. It requires an extension on the first
 * field, a match from TrlFileNameSpecification and an integer second field. SafeParse splits the
 * entry again and reads those two fields.
 */
using System.Collections.Generic;
using System.IO;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class TrlRecordEntrySpecification : FileEntryParserBase
    {
        #region Members

        private readonly ISpecificationParser _parser;

        #endregion

        #region Constructors

        public TrlRecordEntrySpecification(ISpecificationParser parser)
        {
            _parser = parser;
        }
        #endregion

        protected override FileEntry SafeParse(string entry)
        {
            FileEntry fileItem = new FileEntry();
            IList<string> parsedList = _parser.GetParsedList(entry);
            string fileName = parsedList[0];
            // int.Parse throws on a non-integer size; IsSatisfiedBy has already required
            // TryParseInt to succeed on this field.
            int fileSize = int.Parse(parsedList[1]);

            fileItem.FileName = fileName;
            fileItem.FileSize = fileSize;

            return fileItem;
        }

        protected override bool IsSatisfiedBy(string entry)
        {
            IList<string> parsedList = _parser.GetParsedList(entry);
            if (parsedList.Count <= 0) return false;

            string fileName = parsedList[0];
            // A first field without a dot has no extension, so it returns false before the name
            // pattern is tried.
            if (string.IsNullOrEmpty(Path.GetExtension(fileName))) return false;

            var trlFileSpecification = new TrlFileNameSpecification();
            if (trlFileSpecification.IsSatisfiedBy(fileName) == false) return false;

            // Requires a second field, since only one field is guaranteed by the check
            // above.
            return parsedList.Count > 1 && parsedList[1].TryParseInt(out int fileSize);
        }
    }
}
