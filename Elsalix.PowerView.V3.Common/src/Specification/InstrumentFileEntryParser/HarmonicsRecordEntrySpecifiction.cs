/*
 * Recognises a listing entry for a HAR file and reads it into a FileEntry with just the name and
 * size. IsSatisfiedBy asks the injected parser for fields, then requires an extension on the first
 * field, a match from HarmonicsFileNameSpecification and an integer second field. SafeParse
 * repeats the split and reads those two fields.
 */
using System.Collections.Generic;
using System.IO;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class HarmonicsRecordEntrySpecifiction : FileEntryParserBase
    {
        #region Members

        private readonly ISpecificationParser _parser;

        #endregion

        #region Constructors
        public HarmonicsRecordEntrySpecifiction(ISpecificationParser parser)
        {
            _parser = parser;
        }
        #endregion

        protected override FileEntry SafeParse(string entry)
        {
            FileEntry fileItem = new FileEntry();
            IList<string> parsedList = _parser.GetParsedList(entry);
            string fileName = parsedList[0];
            // This throws for a non-integer size, which IsSatisfiedBy screens out with
            // TryParseInt.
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
            // A first field without a dot, such as "R0001HAR", has no extension and is rejected
            // before the pattern match.
            if (string.IsNullOrEmpty(Path.GetExtension(fileName))) return false;

            var harmonicsFileSpecification = new HarmonicsFileNameSpecification();
            if (harmonicsFileSpecification.IsSatisfiedBy(fileName) == false) return false;

            return parsedList.Count > 1 && parsedList[1].TryParseInt(out int _);
        }
    }
}
