/*
 * Describes the PQ110 690 instrument variant, which keeps the PQ110 capabilities but parses with
 * PQ110_690Parser.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.Instrument
{
    public class PQ110_690InstrumentProperties : PQ110InstrumentProperties
    {
        public override IParser GetParser(PortWrapper portWrapper)
        {
            return new PQ110_690Parser(this, portWrapper);
        }
    }
}
