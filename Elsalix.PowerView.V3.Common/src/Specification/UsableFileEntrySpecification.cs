/*
 * Decides whether an instrument file entry string is one this program can use. It builds twenty
 * record-entry specifications joined with Or and evaluates the chain on the entry. All but one of
 * them receive the same parser object held in a field.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class UsableFileEntrySpecification
        : ISpecification<string>
    {
        /// <inheritdoc />
        public bool IsSatisfiedBy(string entry)
        {
            // The chain is rebuilt on every call, so its specification objects carry nothing from
            // one call to the next. The bmp snapshot specification is the only link built without
            // the parser. A new record kind needs another Or link here.
            return new GeneralRecordEntrySpecification(_parser)
                .Or(new ExtractedGeneralRecordEntrySpecification(_parser))
                .Or(new WaveFormRecordEntrySpecification(_parser))
                .Or(new TransientRecordEntrySpecification(_parser))
                .Or(new AlarmSpecification(_parser))
                .Or(new TrlRecordEntrySpecification(_parser))
                .Or(new EventsRecordEntrySpecification(_parser))
                .Or(new SnapshotRecordEntrySpecification(_parser))
                .Or(new ParRecordEntrySpecification(_parser))
                .Or(new InrushRecordEntrySpecification(_parser))
                .Or(new InrushGeneralRecordEntrySpecification(_parser))
                .Or(new InrushRecordListEntrySpecification(_parser))
                .Or(new SelRecordEntrySpecification(_parser))
                .Or(new SignallingEventSpecification(_parser))
                .Or(new RvcRecordEntrySpecifiction(_parser))
                .Or(new HarmonicsRecordEntrySpecifiction(_parser))
                .Or(new InterharmonicsRecordEntrySpecifiction(_parser))
                .Or(new AvgRecordEntrySpecification(_parser))
                .Or(new SnapshotBmpRecordFileNameSpecification())
                .Or(new EmeterRecordEntrySpecification(_parser))
                .IsSatisfiedBy(entry);
        }

        /// <summary>
        /// Created once per instance and passed to every parser-taking specification in the chain.
        /// Being readonly, it stays the same parser for all calls on this instance.
        /// </summary>
        readonly ISpecificationParser _parser = new SpecificationParser();
    }
}
