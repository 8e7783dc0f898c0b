/*
 * Matches transient XML files by giving the shared XML file-name rule the TRA type.
 */
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class TransientXmlFileSpecification : XmlFileNameSpecification
    {
        protected override string FileType => "TRA";
    }
}
