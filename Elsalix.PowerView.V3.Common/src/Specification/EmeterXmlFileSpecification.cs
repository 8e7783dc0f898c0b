/*
 * Recognises e-meter XML files through a FileFormat whose type pattern is EME or REC and whose
 * extension is XML or xml. A match is parsed into a FileEntry that carries only the file name and
 * the Emeter record type.
 */
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Specification.Framework;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class EmeterXmlFileSpecification : FileEntryParserBase
    {
        protected override FileEntry SafeParse(string entry)
        {
            // Every other FileEntry field, such as times and size, keeps its default.
            FileEntry iie = new FileEntry();
            iie.FileName = entry;
            iie.RecordType = RecordType.Emeter;
            return iie;
        }

        protected override bool IsSatisfiedBy(string fileName)
        {
            return new FileFormat("(EME|REC)", "(XML|xml)").FileExists(fileName);
        }
    }
}
