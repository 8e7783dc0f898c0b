/*
 * Matches event XML files by giving the shared XML file-name rule the EVT type.
 */
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class EventXmlFileSpecification : XmlFileNameSpecification
    {
        protected override string FileType => "EVT";
    }
}
