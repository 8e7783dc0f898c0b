/*
 * Matches alarm XML files by giving the shared XML file-name rule the ALM type.
 */
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class AlarmXmlFileSpecification : XmlFileNameSpecification
    {
        protected override string FileType => "ALM";
    }
}
