/*
 * Supplies the average-record entry specification to the handler chain: the base class gets one
 * instance built from the shared specification parser, and GetParser returns a new instance built
 * from that same parser on each call.
 */
using Elsalix.PowerView.V3.Common.Specification;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.ChainOfResponsibility
{
    public class AvgRecordTypeHandler : RecordTypeHandler
    {
        private readonly ISpecificationParser _parser;
        public AvgRecordTypeHandler(ISpecificationParser parser) : base(new AvgRecordEntrySpecification(parser))
        {
            _parser = parser;
        }

        protected override IFileEntryParser GetParser()
        {
            return new AvgRecordEntrySpecification(_parser);
        }
    }
}
