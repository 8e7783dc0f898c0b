/*
 * Converts between a connection string and PhaseWiring in both directions.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Logic
{
    public interface IPhaseWiringLogic
    {
        PhaseWiring GetPhaseWiring(string connection);
        string GetConnection(PhaseWiring phaseWiring);
    }
}
