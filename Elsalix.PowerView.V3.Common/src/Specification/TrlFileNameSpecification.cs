/*
 * Matches TRL files by giving the shared file-name rule the TRL type.
 */
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class TrlFileNameSpecification : FileNameSpecification
    {
        public override string FileType => "TRL";
    }
}
