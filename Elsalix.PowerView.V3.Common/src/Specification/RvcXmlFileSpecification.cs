/*
 * Matches RVC XML files by giving the shared XML file-name rule the RVC type.
 */
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;


namespace Elsalix.PowerView.V3.Common.Specification
{
    public class RvcXmlFileSpecification : XmlFileNameSpecification
    {
        protected override string FileType => "RVC";
    }
}
