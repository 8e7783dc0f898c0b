/*
 * Matches PAR files by giving the shared file-name rule the PAR type.
 */
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class ParFileNameSpecification : FileNameSpecification
    {
        public override string FileType => "PAR";
    }
}
