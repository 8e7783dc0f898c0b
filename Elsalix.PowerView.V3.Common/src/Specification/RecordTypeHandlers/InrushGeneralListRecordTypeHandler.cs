/*
 * Record type handler whose base is given an InrushRecordListEntrySpecification built from the
 * injected parser, which is also kept for later use.
 */
using Elsalix.PowerView.V3.Common.ChainOfResponsibility;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.RecordTypeHandlers
{
    public class InrushGeneralListRecordTypeHandler : RecordTypeHandler
    {
        private readonly ISpecificationParser _parser;

        public InrushGeneralListRecordTypeHandler(ISpecificationParser parser)
            : base(new InrushRecordListEntrySpecification(parser))
        {
            _parser = parser;
        }

        /// <summary>
        /// Each call builds a new InrushRecordListEntrySpecification on the stored parser instead
        /// of reusing the base's instance.
        /// </summary>
        protected override IFileEntryParser GetParser()
        {
            return new InrushRecordListEntrySpecification(_parser);
        }
    }
}
