/*
 * Supplies the snapshot XML file specification to the handler chain; it takes no parser, and
 * GetParser returns a new instance on each call.
 */
using Elsalix.PowerView.V3.Common.Specification;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.ChainOfResponsibility
{
    public class SnapshotXmlTypeHandler : RecordTypeHandler
    {
        public SnapshotXmlTypeHandler() : base(new SnapshotXmlFileSpecification())
        {
        }

        protected override IFileEntryParser GetParser()
        {
            return new SnapshotXmlFileSpecification();
        }
    }
}
