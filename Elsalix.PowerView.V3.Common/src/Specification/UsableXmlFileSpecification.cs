/*
 * Accepts a file name when any one of the known XML file rules matches it. It joins eleven rules
 * with Or: general, wave, transient, alarm, event, snapshot, inrush, signalling, RVC, AVG and
 * e-meter.
 */
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class UsableXmlFileSpecification : ISpecification<string>
    {
        public bool IsSatisfiedBy(string fileName)
        {
            // The chain is rebuilt on every call, and supporting another XML kind means appending
            // another Or here.
            return new GeneralXmlFileSpecification()
                .Or(new WaveXmlFileSpecification())
                .Or(new TransientXmlFileSpecification())
                .Or(new AlarmXmlFileSpecification())
                .Or(new EventXmlFileSpecification())
                .Or(new SnapshotXmlFileSpecification())
                .Or(new InrushXmlFileSpecification())
                .Or(new SignallingEventXmlFileSpecification())
                .Or(new RvcXmlFileSpecification())
                .Or(new AvgXmlFileSpecification())
                .Or(new EmeterXmlFileSpecification())
                .IsSatisfiedBy(fileName);
        }
    }
}
