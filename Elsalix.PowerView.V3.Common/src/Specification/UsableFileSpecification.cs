/*
 * Decides whether a file name belongs to a usable record file. It joins file-name specifications
 * with Or and evaluates the chain on the given string. Unlike the entry-based check, none of these
 * specifications takes a parser, so the class holds no fields.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class UsableFileSpecification
        : ISpecification<string>
    {
        /// <inheritdoc />
        public bool IsSatisfiedBy(string entry)
        {
            // A fresh chain is built on each call. The parameter named entry is passed unchanged
            // as the file name every link tests. Supporting another file type means appending one
            // more Or before the final IsSatisfiedBy.
            return new GeneralRecordFileNameSpecification()
                .Or(new ExtractedGeneralRecordFileNameSpecification())
                .Or(new SnapshotRecordFileNameSpecification())
                .Or(new TransientRecordFileNameSpecification())
                .Or(new WaveFormRecordFileNameSpecification())
                .Or(new EventsFileNameSpecification())
                .Or(new AlarmsFileNameSpecification())
                .Or(new InrushFileNameSpecification())
                .Or(new InrushGeneralFileNameSpecification())
                .Or(new SelRecordFileNameSpecification())
                .Or(new InrushGeneralFileNameSpecification())
                .Or(new InrushGeneralListFileNameSpecification())
                .Or(new SignallingEventFileNameSpecification())
                .Or(new RvcRecordFileNameSpecification())
                .Or(new AvgFileNameSpecification())
                .Or(new TrlFileNameSpecification())
                .Or(new HarmonicsFileNameSpecification())
                .Or(new InterharmonicsFileNameSpecification())
                .Or(new EmeterFileNameSpecification())
                .IsSatisfiedBy(entry);
        }
    }
}
