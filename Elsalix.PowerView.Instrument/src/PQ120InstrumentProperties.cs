/*
 * Describes the PQ120 instrument: PQ110 behavior, with remote configuration reported as
 * unsupported and a PQ120Parser as its parser.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.Instrument
{
    public class PQ120InstrumentProperties : PQ110InstrumentProperties
    {
        public override bool SupportsRemoteConfiguration { get { return false; } }

        public override IParser GetParser(PortWrapper portWrapper)
        {
            return new PQ120Parser(this, portWrapper);
        }
    }
}
