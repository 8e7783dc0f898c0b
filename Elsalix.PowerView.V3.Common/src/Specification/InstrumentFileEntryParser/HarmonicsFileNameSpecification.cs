/*
 * Sets the file type to HAR for the inherited REC-ending name check, so "R0001HAR.REC" matches.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class HarmonicsFileNameSpecification : FileNameSpecification
    {
        public override string FileType
        {
            get
            {
                return "HAR";
            }
        }
    }
}
