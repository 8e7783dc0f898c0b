/*
 * Parses PQ110 690 streams as PQ110Parser does, except that its binary structures come from
 * PQ110_690Structs.
 */
using Elsalix.PowerView.PQ;


namespace Elsalix.PowerView.Instrument
{
    internal class PQ110_690Parser : PQ110Parser
    {
        public PQ110_690Parser(InstrumentProperties instProps, Connections.PortWrapper port) : base(instProps, port) { }

        protected override void InitializeNativeData()
        {
            ParserStructs = new PQ110_690Structs();
        }

    }

}
