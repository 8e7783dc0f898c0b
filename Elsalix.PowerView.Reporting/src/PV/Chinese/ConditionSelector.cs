using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.PV.Chinese
{
    /// <summary>
    /// Chooses the channels of the report for a record's wiring: phase values, or line values on
    /// three-wire wiring; totals pass whatever the wiring.
    /// </summary>
    public class ConditionSelector
    {
        private readonly PhaseWiring _phaseWiring;

        public ConditionSelector(PhaseWiring phaseWiring, PQInstrument instrument)
        {
            _phaseWiring = phaseWiring;
        }

        public Predicate<QuantityInfo> Select()
        {
            var targetPhaseType = _phaseWiring == PhaseWiring.ThreeWire ? PhaseType.Line : PhaseType.Phase;
            return x => x.PhaseType == PhaseType.Totals || x.PhaseType == targetPhaseType;
        }
    }
}
