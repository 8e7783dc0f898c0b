/*
 * Works out which channel the frequency is synchronized to, from the raw connection and
 * synchronization codes. PhaseWiringLogic turns the connection code into a wiring, with unlisted
 * codes giving Unknown. PhaseSynchronizationLogic gives Current only for "2" and Voltage for
 * everything else.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Logic
{
    public class FrequencySyncLogic : IFrequencySyncLogic
    {
        private readonly string _connection;
        private readonly string _synchronization;

        public FrequencySyncLogic(string synchronization, string connection)
        {
            _connection = connection;
            _synchronization = synchronization;
        }

        public QuantityInfo GetQuantityInfo()
        {
            var phaseWiringLogic = new PhaseWiringLogic();
            var synchLogic = new PhaseSynchronizationLogic();
            var phWiring = phaseWiringLogic.GetPhaseWiring(_connection);
            var sync = synchLogic.GetSynchronization(_synchronization);
            var phType = VoltagePhaseTypeLogic.GetPhaseTypeForVoltage(phWiring);
           
            // For voltage, the phase comes from VoltagePhaseTypeLogic for the wiring, so an
            // Unknown wiring still gives a Voltage result.
            if (sync == QuantityType.Voltage)
            {
                return new QuantityInfo(sync, phType, 1);
            }
            
            if (sync == QuantityType.Current)
            {
                // Current synchronization always points at L1, whatever the wiring.
                return new QuantityInfo(QuantityType.Current, PhaseType.L1, 1);
            }

            return new QuantityInfo(QuantityType.Unknown, 0);
        }
    }
}
