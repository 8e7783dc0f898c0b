/*
 * Record type handler whose base is given a SnapshotRecordEntrySpecification built from the
 * injected parser, which is also kept for later use.
 */
using Elsalix.PowerView.V3.Common.ChainOfResponsibility;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.RecordTypeHandlers
{
    public class SnapshotRecordTypeHandler : RecordTypeHandler
    {
        private readonly ISpecificationParser _parser;

        public SnapshotRecordTypeHandler(ISpecificationParser parser)
            : base(new SnapshotRecordEntrySpecification(parser))
        {
            _parser = parser;
        }

        /// <summary>
        /// Each call builds a new SnapshotRecordEntrySpecification on the stored parser instead of
        /// reusing the base's instance.
        /// </summary>
        protected override IFileEntryParser GetParser()
        {
            return new SnapshotRecordEntrySpecification(_parser);
        }
    }
}
