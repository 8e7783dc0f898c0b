/*
 * Record type handler whose base is given a SnapshotBmpEntrySpecifiction; unlike the other
 * handlers, its constructor needs the concrete SpecificationParser rather than the interface.
 */
using Elsalix.PowerView.V3.Common.ChainOfResponsibility;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.RecordTypeHandlers
{
    public class SnapshotBmpTypeHandler : RecordTypeHandler
    {
        private readonly SpecificationParser _parser;

        public SnapshotBmpTypeHandler(SpecificationParser parser)
            : base(new SnapshotBmpEntrySpecifiction(parser))
        {
            _parser = parser;
        }

        /// <summary>
        /// Each call builds a new instance on the same stored parser.
        /// </summary>
        protected override IFileEntryParser GetParser()
        {
            return new SnapshotBmpEntrySpecifiction(_parser);
        }
    }
}
