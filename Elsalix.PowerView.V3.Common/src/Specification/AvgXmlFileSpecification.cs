/*
 * Matches AVG XML files by giving the shared XML file-name rule the AVG type.
 */
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class AvgXmlFileSpecification : XmlFileNameSpecification
    {
        protected override string FileType => "AVG";
    }
}
