/*
 * Chooses the vector value filter for the phase wiring given at construction, and creates a new
 * instance on each Create call.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class VectorFilterFactory
    {
        private readonly PhaseWiring _phaseWiring;

        public VectorFilterFactory(PhaseWiring wiring)
        {
            _phaseWiring = wiring;
        }

        public IFilter<VectorValue> Create()
        {
            // Three-wire and Aron share one filter, and each inverter wiring has its own. A
            // PhaseWiring value with no case here throws NotImplementedException when Create runs.
            switch (_phaseWiring)
            {
                case PhaseWiring.OneWire:
                    return new OneWireVectorFilter();
                case PhaseWiring.TwoWire:
                    return new TwoWireVectorFilter();
                case PhaseWiring.ThreeWire:
                case PhaseWiring.Aron:
                    return new ThreeWireAronVectorFilter();
                case PhaseWiring.FourWire:
                    return new FourWireVectorFilter();
                case PhaseWiring.Inverter3W:
                    return new ThreeWireInverterVectorFilIter();
                case PhaseWiring.Inverter1W:
                    return new OneWireInverterVectorFilter();
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
