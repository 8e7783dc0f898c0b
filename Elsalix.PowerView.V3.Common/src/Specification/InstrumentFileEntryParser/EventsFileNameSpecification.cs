/*
 * Sets the file type to EVT for the inherited REC-ending check, so names such as "R0001EVT.REC" or
 * "EVT.REC" match.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class EventsFileNameSpecification : FileNameSpecification
    {
        public override string FileType
        {
            get
            {
                return "EVT";
            }
        }
    }
}
