/*
 * Recognises a transient XML file by its name alone, using type TRA and ending XML, so
 * "R0001TRA.XML" matches regardless of case. SafeParse stores the whole entry as the name, with
 * RecordType.Transients.
 */
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class TransientXmlFileSpecification : FileEntryParserBase
    {
        protected override FileEntry SafeParse(string entry)
        {
            return new FileEntry
            {
                FileName = entry,
                RecordType = RecordType.Transients
            };
        }

        protected override bool IsSatisfiedBy(string fileName)
        {
            var fileFormat = new FileFormat("TRA", "XML");
            return fileFormat.FileExists(fileName);
        }
    }
}
