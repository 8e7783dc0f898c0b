/*
 * Recognises a general XML file by its name alone. The type group "(GEN|REC)" and the ending group
 * "(XML|xml)" go into the FileFormat pattern, so "R0001GEN.XML" and "REC.xml" both match.
 * SafeParse stores the whole entry as the file name.
 */
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class GeneralXmlFileSpecification : FileEntryParserBase
    {

        protected override FileEntry SafeParse(string entry)
        {
            return new FileEntry
            {
                FileName = entry,
                RecordType = RecordType.General
            };
        }

        protected override bool IsSatisfiedBy(string fileName)
        {
            var fileFormat = new FileFormat("(GEN|REC)", "(XML|xml)");

            return fileFormat.FileExists(fileName);
        }
    }
}
