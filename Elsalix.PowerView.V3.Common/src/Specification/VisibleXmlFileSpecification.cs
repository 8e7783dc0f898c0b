/*
 * Decides whether a file name is a visible XML file. It chains five parserless XML specifications
 * (general, wave, transient, snapshot and emeter) with Or.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class VisibleXmlFileSpecification
        : ISpecification<string>
    {
        /// <inheritdoc />
        public bool IsSatisfiedBy(string fileName)
        {
            // Rebuilt on each call, so no fields or parser are needed.
            return new GeneralXmlFileSpecification()
                .Or(new WaveXmlFileSpecification())
                .Or(new TransientXmlFileSpecification())
                .Or(new SnapshotXmlFileSpecification())
                .Or(new EmeterXmlFileSpecification())
                .IsSatisfiedBy(fileName);
        }
    }
}
