/*
 * Sets the file type to RVC for the inherited REC-ending check, so "R0001RVC.REC" matches.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class RvcRecordFileNameSpecification : FileNameSpecification
    {
        public override string FileType
        {
            get
            {
                return "RVC";
            }
        }
    }
}
