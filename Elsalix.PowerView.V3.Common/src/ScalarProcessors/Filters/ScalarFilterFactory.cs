/*
 * Chooses the scalar value filter that matches the phase wiring given at construction, and hands
 * each filter the instrument rules it needs.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class ScalarFilterFactory
    {
        private readonly PhaseWiring _phaseWiring;
        private readonly IInstrumentBasedDependencies _instrumentDependencies;
        private readonly IProfileBasedDependencies _profileBasedDependencies;

        public ScalarFilterFactory(PhaseWiring wiring,
            IInstrumentBasedDependencies instrumentBasedDependencies,
            IProfileBasedDependencies profileBasedDependencies)
        {
            _phaseWiring = wiring;
            _instrumentDependencies = instrumentBasedDependencies;
            _profileBasedDependencies = profileBasedDependencies;
        }

        /// <summary>
        /// Each call returns a new filter instance.
        /// </summary>
        public IFilter<ScalarValue> Create()
        {
            // Three-wire and Aron wiring share one filter, and each inverter wiring has its own. A
            // PhaseWiring value with no case here throws NotImplementedException when Create runs,
            // not at construction.
            switch (_phaseWiring)
            {
                case PhaseWiring.OneWire:
                    return new OneWireScalarFilter(_instrumentDependencies);
                case PhaseWiring.TwoWire:
                    return new TwoWireScalarFilter(_instrumentDependencies);
                case PhaseWiring.ThreeWire:
                case PhaseWiring.Aron:
                    return new ThreeWireAronScalarFilter(_instrumentDependencies);
                case PhaseWiring.FourWire:
                    return new FourWireScalarFilter(_instrumentDependencies);
                case PhaseWiring.Inverter1W:
                    return new OneWireInverterScalarFilter(_instrumentDependencies);
                case PhaseWiring.Inverter3W:
                    return new ThreeWireInverterScalarFilter(_instrumentDependencies);
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
