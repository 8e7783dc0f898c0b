/*
 * Sets the file type to INC for the inherited REC-ending check;
 * InrushGeneralRecordEntrySpecification uses it.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class InrushGeneralFileNameSpecification : FileNameSpecification
    {
        public override string FileType
        {
            get
            {
                return "INC";
            }
        }
    }
}
