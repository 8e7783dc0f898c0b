/*
 * Describes the PQ110 instrument: it reports stop requests and remote configuration as supported,
 * and builds a PQ110Parser bound to itself and the given port.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Instrument
{
    public class PQ110InstrumentProperties : PQ100InstrumentProperties
    {
        public override bool SupportsStopRequest { get { return true; } }
        public override bool SupportsRemoteConfiguration { get { return true; } }


        public override IParser GetParser(PortWrapper portWrapper)
        {
            return new PQ110Parser(this, portWrapper);
        }
    }
}
