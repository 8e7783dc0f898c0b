/*
 * Supplies the energy-meter XML file specification to the handler chain; it needs no parser, and
 * GetParser returns a new instance on each call.
 */
using Elsalix.PowerView.V3.Common.Specification;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.ChainOfResponsibility
{
    public class EmeterXmlTypeHandler : RecordTypeHandler
    {
        public EmeterXmlTypeHandler() : base(new EmeterXmlFileSpecification())
        {
        }

        protected override IFileEntryParser GetParser()
        {
            return new EmeterXmlFileSpecification();
        }
    }
}
