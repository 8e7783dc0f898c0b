/*
 * Matches signalling event XML files by giving the shared XML file-name rule the SIG type.
 */
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class SignallingEventXmlFileSpecification : XmlFileNameSpecification
    {
        protected override string FileType => "SIG";
    }
}
