/*
 * Shares the SNP file type with SnapshotRecordFileNameSpecification but overrides the check to use
 * the BMP ending. So "R0001SNP.BMP" matches and "R0001SNP.REC" does not.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class SnapshotBmpRecordFileNameSpecification : FileNameSpecification
    {
        public override string FileType
        {
            get
            {
                return "SNP";
            }
        }
        public override bool IsSatisfiedBy(string fileName)
        {
            var fileFormat = new FileFormat(FileType, "BMP");

            return fileFormat.FileExists(fileName);
        }
    }
}
