/*
 * Sets the file type to INR for the inherited REC-ending check; InrushRecordEntrySpecification
 * uses it on entry names.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class InrushFileNameSpecification : FileNameSpecification
    {
        public override string FileType
        {
            get
            {
                return "INR";
            }
        }
    }
}
