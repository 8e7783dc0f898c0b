/*
 * Matches inrush XML files by giving the shared XML file-name rule the INR type.
 */
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class InrushXmlFileSpecification : XmlFileNameSpecification
    {
        protected override string FileType => "INR";
    }
}
