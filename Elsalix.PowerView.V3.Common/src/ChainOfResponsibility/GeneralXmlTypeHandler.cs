/*
 * Supplies the general XML file specification to the handler chain; it takes no parser, and
 * GetParser returns a new specification instance on each call.
 */
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.ChainOfResponsibility
{
    public class GeneralXmlTypeHandler : RecordTypeHandler
    {
        public GeneralXmlTypeHandler() : base(new GeneralXmlFileSpecification())
        {
        }

        protected override IFileEntryParser GetParser()
        {
            return new GeneralXmlFileSpecification();
        }
    }
}
