/*
 * Maps a wiring scheme to the phase type that voltage quantities use.
 */
namespace Elsalix.PowerView.PQ
{
    public static class VoltagePhaseTypeLogic
    {
        public static PhaseType GetPhaseTypeForVoltage(PhaseWiring phaseWiring)
        {
            // Three-wire, Aron and Inverter3W give Line, the same set that gets line logic in
            // QuantityBasedPhaseLogicProvider.GetLogic; any wiring not listed gives Undefined.
            switch (phaseWiring)
            {
                case PhaseWiring.OneWire:
                case PhaseWiring.FourWire:
                case PhaseWiring.TwoWire:
                case PhaseWiring.Inverter1W:
                    return PhaseType.Phase;
                case PhaseWiring.ThreeWire:
                case PhaseWiring.Aron:
                case PhaseWiring.Inverter3W:
                    return PhaseType.Line;
                default:
                    return PhaseType.Undefined;
            }
        }
    }
}
