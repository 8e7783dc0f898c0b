/*
 * Validates and parses one text entry whose first two fields, as split by the injected parser, are
 * a file name and an integer size. IsSatisfiedBy checks the same fields that SafeParse reads by
 * index and with int.Parse. SafeParse then yields a FileEntry with only the name and size set.
 */
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Structures;

using System.IO;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class AvgRecordEntrySpecification : FileEntryParserBase
    {
        private readonly ISpecificationParser _parser;

        public AvgRecordEntrySpecification(ISpecificationParser parser)
        {
            _parser = parser;
        }

        protected override FileEntry SafeParse(string entry)
        {
            var contentList = _parser.GetParsedList(entry);

            var fileName = contentList[0];
            var fileSize = int.Parse(contentList[1]);

            return new FileEntry
            {
                FileName = fileName,
                FileSize = fileSize,
            };
        }

        protected override bool IsSatisfiedBy(string entry)
        {
            if (string.IsNullOrEmpty(entry) || string.IsNullOrWhiteSpace(entry))
            {
                return false;
            }

            // An entry that splits into fewer than two fields is rejected before the indexing below.
            var contentList = _parser.GetParsedList(entry);
            if (contentList.Count < 2)
            {
                return false;
            }

            var fileName = contentList[0];
            // A name with no extension, such as "DATA" rather than "DATA.X", is rejected before
            // the file-name specification runs.
            if (string.IsNullOrEmpty(Path.GetExtension(fileName)))
            {
                return false;
            }

            var fileNameSpecification = new AvgFileNameSpecification();
            if (!fileNameSpecification.IsSatisfiedBy(fileName))
            {
                return false;
            }


            int fileSize;
            // Only the outcome of the parse matters here; the value is discarded, and SafeParse
            // parses the field again.
            if (!contentList[1].TryParseInt(out fileSize))
            {
                return false;
            }

            return true;
        }
    }
}
