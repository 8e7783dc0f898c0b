/*
 * Reports whether the recording's wiring supports the load unbalance figure. One-wire and IT
 * return false, and the six other listed wirings return true. A wiring with no case throws
 * NotImplementedException, so any newly added wiring type needs a case here before it is used.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    class WiringBasedLoadUnbalanceSupport : ILoadUnbalanceSupported
    {
        private readonly PhaseWiring _wiring;

        public WiringBasedLoadUnbalanceSupport(PhaseWiring wiring)
        {
            _wiring = wiring;
        }

        public bool IsSupported()
        {
            switch(_wiring)
            {
                case PhaseWiring.OneWire:
                case PhaseWiring.IT:
                    return false;

                case PhaseWiring.TwoWire:
                case PhaseWiring.ThreeWire:
                case PhaseWiring.ThreeWireDelta:
                case PhaseWiring.FourWire:
                case PhaseWiring.FourWireWyeWithDelta:
                case PhaseWiring.FourWireDelta:
                    return true;
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
