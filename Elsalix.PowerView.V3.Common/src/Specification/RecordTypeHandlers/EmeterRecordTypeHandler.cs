/*
 * Record type handler whose base is given an EmeterRecordEntrySpecification built from the
 * injected parser, which is also kept for later use.
 */
using Elsalix.PowerView.V3.Common.ChainOfResponsibility;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Specification.RecordTypeHandlers
{
    public class EmeterRecordTypeHandler : RecordTypeHandler
    {
        private readonly ISpecificationParser _parser;

        public EmeterRecordTypeHandler(ISpecificationParser parser)
            : base(new EmeterRecordEntrySpecification(parser))
        {
            _parser = parser;
        }

        /// <summary>
        /// Each call builds a new EmeterRecordEntrySpecification on the stored parser instead of
        /// reusing the base's instance.
        /// </summary>
        protected override IFileEntryParser GetParser()
        {
            return new EmeterRecordEntrySpecification(_parser);
        }
    }
}
