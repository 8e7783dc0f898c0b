/*
 * Matches AVG files by giving the shared file-name rule the AVG type.
 */
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class AvgFileNameSpecification : FileNameSpecification
    {
        public override string FileType => "AVG";
    }
}
