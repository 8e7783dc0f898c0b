/*
 * A record type handler for wave XML files: one WaveXmlFileSpecification goes to the base
 * constructor, and GetParser supplies the parser.
 */
using Elsalix.PowerView.V3.Common.ChainOfResponsibility;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common
{
    public class WaveXmlTypeHandler : RecordTypeHandler
    {
        public WaveXmlTypeHandler()
            : base(new WaveXmlFileSpecification())
        {
        }

        /// <summary>
        /// Each call returns a new WaveXmlFileSpecification instead of the instance passed to the
        /// base constructor.
        /// </summary>
        protected override IFileEntryParser GetParser()
        {
            return new WaveXmlFileSpecification();
        }
    }
}
