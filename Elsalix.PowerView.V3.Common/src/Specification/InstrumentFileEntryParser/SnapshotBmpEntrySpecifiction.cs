/*
 * Recognises a snapshot bitmap entry, meaning a name that SnapshotBmpRecordFileNameSpecification
 * matches with the BMP ending plus an integer size. It parses such an entry into a FileEntry that
 * carries only the name and size.
 */
using System.Collections.Generic;
using System.IO;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class SnapshotBmpEntrySpecifiction : FileEntryParserBase
    {
        #region Members

        /// <summary>
        /// The field is typed as the concrete SpecificationParser, so entries are always split by
        /// SpecificationParser.GetParsedList.
        /// </summary>
        private readonly SpecificationParser _parser;

        #endregion

        #region Constructors

        public SnapshotBmpEntrySpecifiction(SpecificationParser parser)
        {
            _parser = parser;
        }
        #endregion

        protected override FileEntry SafeParse(string entry)
        {
            FileEntry fileItem = new FileEntry();
            IList<string> parsedList = _parser.GetParsedList(entry);
            string fileName = parsedList[0];
            // int.Parse throws on a non-integer size; IsSatisfiedBy requires TryParseInt to
            // succeed on this field first.
            int fileSize = int.Parse(parsedList[1]);

            fileItem.FileName = fileName;
            fileItem.FileSize = fileSize;

            return fileItem;
        }

        protected override bool IsSatisfiedBy(string entry)
        {
            IList<string> parsedList = _parser.GetParsedList(entry);
            // SpecificationParser returns an empty list for an empty entry, and this check turns
            // that into false.
            if (parsedList.Count <= 0) return false;

            string fileName = parsedList[0];
            if (string.IsNullOrEmpty(Path.GetExtension(fileName))) return false;

            var trlFileSpecification = new SnapshotBmpRecordFileNameSpecification();
            if (trlFileSpecification.IsSatisfiedBy(fileName) == false) return false;

            // This needs at least two fields. The Count check above only ensures one, so a
            // single-field entry is rejected here.
            return parsedList.Count > 1 && parsedList[1].TryParseInt(out int _);
        }
    }
}
