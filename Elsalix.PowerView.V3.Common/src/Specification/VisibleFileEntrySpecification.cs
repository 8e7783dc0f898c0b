/*
 * Accepts an entry name when it meets any of the general, waveform, transient or snapshot record
 * entry specifications, which all share one parser.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class VisibleFileEntrySpecification : ISpecification<string>
    {
        // The same parser the usable-entry specification gives its entry specifications.
        private readonly ISpecificationParser _parser = new SpecificationParser();

        public bool IsSatisfiedBy(string entry)
        {
            // The combined Or specification is rebuilt from the shared parser on every call.
            return
                new GeneralRecordEntrySpecification(_parser)
                    .Or(new WaveFormRecordEntrySpecification(_parser))
                    .Or(new TransientRecordEntrySpecification(_parser))
                    .Or(new SnapshotRecordEntrySpecification(_parser))
                    .IsSatisfiedBy(entry);
        }
    }
}
