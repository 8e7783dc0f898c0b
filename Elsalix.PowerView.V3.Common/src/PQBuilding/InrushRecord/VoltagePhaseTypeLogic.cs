/*
 * Maps a wiring type to the voltage phase type. One-wire, three-phase 4-wire and single-phase
 * 2-wire give line-neutral. Delta and Aron give line-line, and any other wiring gives All.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord
{
    public class VoltagePhaseTypeLogic
    {
        public static PhaseType GetPhaseTypeForVoltage(PhaseWiring phaseWiring)
        {
            switch (phaseWiring)
            {
                case PhaseWiring.OneWire:
                case PhaseWiring.ThreePhase4W:
                case PhaseWiring.SinglePhase2W:
                    return PhaseType.LineNeutral;
                case PhaseWiring.Delta:
                case PhaseWiring.Aron:
                    return PhaseType.LineLine;
                default:
                    return PhaseType.All;
            }
        }
    }
}
