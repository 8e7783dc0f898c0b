/*
 * Maps connection code strings "0" to "7" to PhaseWiring values and back. Unknown input in either
 * direction falls back to code "0" / PhaseWiring.Unknown.
 */
using Elsalix.PowerView.PQ;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.V3.Common.Logic
{
    public class PhaseWiringLogic : IPhaseWiringLogic
    {
        private readonly Dictionary<string, PhaseWiring> _wirings = new Dictionary<string, PhaseWiring>
        {
            { "0", PhaseWiring.Unknown },
            { "1", PhaseWiring.OneWire },
            { "2", PhaseWiring.P2_2w_DELTA_UL12 },
            { "3", PhaseWiring.TwoWire },
            { "4", PhaseWiring.Delta },
            { "5", PhaseWiring.FourWire },
            { "6", PhaseWiring.Wye },
            { "7", PhaseWiring.Aron }
        };

        public PhaseWiring GetPhaseWiring(string connection)
        {
            // Any unlisted code, for example "8" or "", gives Unknown; a null code makes the
            // dictionary throw ArgumentNullException.
            if (_wirings.TryGetValue(connection, out var phaseWiring))
            {
                return phaseWiring;
            }

            return _wirings["0"];
        }

        public string GetConnection(PhaseWiring phaseWiring)
        {
            // SingleOrDefault needs each wiring to appear at most once in the table; a duplicate
            // value would throw. An unlisted wiring yields the default pair, whose null key
            // becomes "0".
            var connection = _wirings.SingleOrDefault(x => x.Value == phaseWiring).Key;
            connection = connection ?? "0";
            return connection;
        }
    }
}
