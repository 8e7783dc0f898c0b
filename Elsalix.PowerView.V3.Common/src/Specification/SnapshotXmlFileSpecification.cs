/*
 * Recognises snapshot XML files through a FileFormat with the SNP type and the XML extension. A
 * match becomes a FileEntry that holds only the file name and the Snapshot record type.
 */
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Specification.Framework;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class SnapshotXmlFileSpecification : FileEntryParserBase
    {
        protected override FileEntry SafeParse(string entry)
        {
            //00001.SNP,00001_00000_9899_SNP_20090110134344_20090111095647.XML
            //00001_00006_0302_SNP_20090209185328.XML === Snapshot_0000X
            //00002_00003_0302_SNP_20090112111645_20090112112032.XML
            FileEntry iie = new FileEntry();
            // The sample names above carry numbers and timestamps, but none of them is parsed into
            // the entry; only the raw name is kept.
            iie.FileName = entry;
            iie.RecordType = RecordType.Snapshot;
            return iie;
        }

        protected override bool IsSatisfiedBy(string fileName)
        {
            // Only the pattern XML is given here, whereas the e-meter rule lists both XML and xml.
            return new FileFormat("SNP", "XML").FileExists(fileName);
        }

    }
}
