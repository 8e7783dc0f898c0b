/*
 * Sets the file type to SEL for the inherited REC-ending name check.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class SelRecordFileNameSpecification : FileNameSpecification
    {
        public override string FileType => "SEL";
    }
}
