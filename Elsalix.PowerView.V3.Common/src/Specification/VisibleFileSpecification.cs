/*
 * Decides whether an instrument file entry should be shown. It uses the same Or-chained,
 * parser-based entry specifications as the usable-entry check, limited to general, extracted
 * general, waveform, transient, snapshot, inrush general and emeter records.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class VisibleFileSpecification
        : ISpecification<string>
    {
        /// <inheritdoc />
        public bool IsSatisfiedBy(string entry)
        {
            return new GeneralRecordEntrySpecification(_parser)
                .Or(new ExtractedGeneralRecordEntrySpecification(_parser))
                .Or(new WaveFormRecordEntrySpecification(_parser))
                .Or(new TransientRecordEntrySpecification(_parser))
                .Or(new SnapshotRecordEntrySpecification(_parser))
                .Or(new InrushGeneralRecordEntrySpecification(_parser))
                .Or(new EmeterRecordEntrySpecification(_parser))
                .IsSatisfiedBy(entry);
        }

        /// <summary>
        /// One parser per instance, handed to all seven specifications.
        /// </summary>
        readonly ISpecificationParser _parser = new SpecificationParser();
    }
}
