/*
 * Parses PQ120 streams through the PQ110_690Parser logic, reading binary structures from
 * PQ120Structs, which adds nothing to PQ110_690Structs.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ120Parser: PQ110_690Parser
    {

        public PQ120Parser(InstrumentProperties instProps, PortWrapper port) : base(instProps, port) { }

        protected override void InitializeNativeData()
        {
            ParserStructs = new PQ120Structs();
        }
    }

}
