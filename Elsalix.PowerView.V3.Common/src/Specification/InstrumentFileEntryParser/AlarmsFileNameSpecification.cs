/*
 * Sets the file type to ALM for the inherited REC-ending check, so a name such as "R0001ALM.REC"
 * matches.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class AlarmsFileNameSpecification : FileNameSpecification
    {
        public override string FileType
        {
            get
            {
                return "ALM";
            }
        }
    }
}
