using Elsalix.PowerView.V3.Common.Specification.Framework;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class VisibleFileEntrySpecification : ISpecification<string>
    {
        /// <summary>
        /// An entry is visible when it matches a general, waveform, transient or snapshot record
        /// pattern; any other entry is hidden.
        /// </summary>
        public bool IsSatisfiedBy(string entry)
        {
            return
                new GeneralRecordEntrySpecification()
                    .Or(new WaveFormRecordEntrySpecification())
                    .Or(new TransientRecordEntrySpecification())
                    .Or(new SnapshotRecordEntrySpecification())
                    .IsSatisfiedBy(entry);
        }
    }
}
