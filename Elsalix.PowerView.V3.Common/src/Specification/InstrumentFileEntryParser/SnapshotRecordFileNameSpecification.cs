/*
 * Sets the file type to SNP with the inherited REC-ending check, so "R0001SNP.REC" matches; bitmap
 * snapshots use a separate specification.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class SnapshotRecordFileNameSpecification : FileNameSpecification
    {
        public override string FileType
        {
            get
            {
                return "SNP";
            }
        }
    }
}
