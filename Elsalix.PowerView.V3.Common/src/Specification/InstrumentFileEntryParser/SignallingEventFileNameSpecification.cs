/*
 * Sets the file type to SIG for the inherited REC-ending check, so names like "R0001SIG.REC"
 * match.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class SignallingEventFileNameSpecification : FileNameSpecification
    {
        public override string FileType
        {
            get
            {
                return "SIG";
            }
        }
    }
}
