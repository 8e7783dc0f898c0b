/*
 * Converts a nominal voltage when the phase wiring moves between the two groups named delta and
 * wye, dividing or multiplying by sqrt(3) and rounding to a whole number.
 */
using System.Linq;

namespace Elsalix.PowerView.PQ
{
    public class WiringVoltageCalculator
    {
        public double Recalculate(PhaseWiring newWiring, PhaseWiring originalWiring, double nominal)
        {
            var delta = new[]
            {
                PhaseWiring.OneWire, PhaseWiring.TwoWire, PhaseWiring.FourWire, PhaseWiring.Inverter1W
            };

            var wye = new[]
            {
                PhaseWiring.Inverter3W, PhaseWiring.Aron, PhaseWiring.ThreeWire
            };
            
            // Within the same group the nominal is returned unchanged and unrounded.
            if (delta.Contains(newWiring) && delta.Contains(originalWiring) || wye.Contains(newWiring) && wye.Contains(originalWiring))
            {
                return nominal;
            }
            
            // Going from ThreeWire to FourWire, 400 becomes round(400 / 1.732) = 231; a new wiring
            // in neither group leaves the value as it is.
            switch (newWiring)
            {
                case PhaseWiring.OneWire:
                case PhaseWiring.FourWire:
                case PhaseWiring.TwoWire:
                case PhaseWiring.Inverter1W:
                    nominal = (int)System.Math.Round((nominal / System.Math.Sqrt(3.0)));
                    break;
                case PhaseWiring.ThreeWire:
                case PhaseWiring.Aron:
                case PhaseWiring.Inverter3W:
                    nominal = (int)System.Math.Round((nominal * System.Math.Sqrt(3.0)));
                    break;
            }            
            return nominal;
        }
    }
}
