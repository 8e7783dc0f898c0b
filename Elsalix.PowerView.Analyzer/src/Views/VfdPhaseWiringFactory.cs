/*
 * Maps a phase wiring to the VFD filter that matches it, and creates a new filter on each call.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class VfdPhaseWiringFactory
    {
        public PowerPV.IVfdFilter Get(PhaseWiring wiring)
        {
            // Aron and three-wire open delta share the same three-wire filter. Any other wiring is
            // logged and gets the four-wire filter, so callers always receive a filter.
            switch (wiring)
            {
                case PhaseWiring.FourWire:
                    return new PowerPV.FourWireVfdFilter();
                case PhaseWiring.Aron:
                case PhaseWiring.ThreeWireOpenDelta:
                    return new PowerPV.ThreeWireAaronVfdFilter();
                case PhaseWiring.Inverter3W:
                    return new PowerPV.ThreeWireInverterVfdFilter();
                case PhaseWiring.OneWire:
                    return new PowerPV.OneWireVfdFilter();
                case PhaseWiring.Inverter1W:
                    return new PowerPV.OneWireInverterVfdFilter();
                case PhaseWiring.TwoWire:
                    return new PowerPV.TwoWireVfdFilter();
                default:
                    Log.WriteLine("Phase wiring not supported for VFD");
                    return new PowerPV.FourWireVfdFilter();
            }
        }
    }
}
