/*
 * Picks the 200 ms frequency text from a snapshot result, together with the quantity description
 * that labels it. The choice depends on the phase wiring and the synchronization code. The
 * star-type wirings (one, two, four wire and wye) always use L1. The delta-type wirings
 * (P2_2w_DELTA_UL12, Delta, Aron) use L12 for code "1" and L1 for code "2". Any other case gives
 * an empty string and a description with phase 0 and index 0, so both methods must stay in step.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.Logic
{
    public class FrequencyLogic : IFrequencyLogic, IFrequencySyncLogic
    {
        private readonly ProjectUIF_RESULTS _results;
        private readonly PhaseWiring _phaseWiring;
        private readonly string _synchronization;

        public FrequencyLogic(ProjectUIF_RESULTS results, string synchronization, PhaseWiring phaseWiring)
        {
            _results = results;
            _phaseWiring = phaseWiring;
            _synchronization = synchronization;
        }

        public string GetFrequency()
        {
            switch (_phaseWiring)
            {
                case PhaseWiring.OneWire:
                case PhaseWiring.TwoWire:
                case PhaseWiring.FourWire:
                case PhaseWiring.Wye:
                    return _results.L1.f_200ms;
                case PhaseWiring.P2_2w_DELTA_UL12:
                case PhaseWiring.Delta:
                case PhaseWiring.Aron:
                    // The code is compared as an exact string, so "1", "2" and anything else,
                    // including null, are the only three outcomes; anything else falls through the
                    // break.
                    if (_synchronization == "1")
                    {
                        return _results.L12.f_200ms;
                    }

                    if (_synchronization == "2")
                    {
                        return _results.L1.f_200ms;
                    }

                    break;
            }

            // Reached for Unknown or unlisted wirings, and for delta-type wirings whose code is
            // neither "1" nor "2".
            return string.Empty;
        }

        public QuantityInfo GetQuantityInfo()
        {
            switch (_phaseWiring)
            {
                case PhaseWiring.OneWire:
                case PhaseWiring.TwoWire:
                case PhaseWiring.FourWire:
                case PhaseWiring.Wye:
                    return    new QuantityInfo(QuantityType.Frequency, PhaseType.L1, 1);
                case PhaseWiring.P2_2w_DELTA_UL12:
                case PhaseWiring.Delta:
                case PhaseWiring.Aron:
                    if (_synchronization == "1")
                    {
                        // PhaseType.Line here pairs with reading L12 in GetFrequency.
                        return new QuantityInfo(QuantityType.Frequency, PhaseType.Line, 1);
                    }

                    if (_synchronization == "2")
                    {
                        return new QuantityInfo(QuantityType.Frequency, PhaseType.L1, 1);
                    }

                    break;
            }

            // 0 is cast to PhaseType and 0 is the index, marking that no phase was chosen; this is
            // the same cases that make GetFrequency return an empty string.
            return new QuantityInfo(QuantityType.Frequency, 0, 0);
        }
    }
}
