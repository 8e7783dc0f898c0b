/*
 * Turns one snapshot result set into a filtered list of phasors. Map feeds magnitude and angle
 * strings from the symmetrical block and each line block into a single MapperVector, which
 * converts them to complex values in input order. GetFilteredValues then reads that list through
 * the injected filter. The wiring only decides which block supplies channel 0. L12, L23 and L31
 * get the same quantity type, phase type and numbers 1 to 3 as L1 to L3, so their QuantityInfo
 * alone does not tell them apart.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.SnapshotRecord
{
    /// <summary>
    /// Builds the snapshot phasors: sequence components, then voltage and current per line and
    /// line-to-line. Call Map once before GetFilteredValues, because each call appends again.
    /// </summary>
    public class VectorValueFactory : IValueFactory<VectorValue>
    {
        private readonly ProjectUIF_RESULTS _uifResults;
        /// <summary>
        /// The single mapper shared by Map and GetFilteredValues, kept for the factory's lifetime
        /// and never cleared.
        /// </summary>
        private readonly MapperVector _mapperVector;
        private readonly IFilter<VectorValue> _filter;
        /// <summary>
        /// Read only in Map, to pick the source of channel 0.
        /// </summary>
        private readonly PhaseWiring _wiring;

        public VectorValueFactory(ProjectUIF_RESULTS uifResults,PhaseWiring wiring, IFilter<VectorValue> filter)
        {
            _uifResults = uifResults;
            _mapperVector = new MapperVector();
            _filter = filter;
            _wiring = wiring;
        }

        /// <summary>
        /// SYM, the channel-0 block and L1 to L31 must be non-null, and HARM_U and HARM_I need at
        /// least two elements, or Map throws partway through. Entries added before the throw stay
        /// in the mapper.
        /// </summary>
        public void Map()
        {
            var neutralDetails = _uifResults.N;
            // With the INV wirings, channel 0 is read from the INV block instead of the neutral
            // block. The rest of the mapping does not change.
            if (_wiring == PhaseWiring.Inverter1W || _wiring == PhaseWiring.Inverter3W)
            {
                neutralDetails = _uifResults.INV;
            }

            //Symmetrical
            _mapperVector
                .MapTotals(QuantityType.ZeroSequenceVoltage, _uifResults.SYM.Uo.A, _uifResults.SYM.Uo.phase)
                .MapTotals(QuantityType.ZeroSequenceCurrent, _uifResults.SYM.Io.A, _uifResults.SYM.Io.phase)
                .MapTotals(QuantityType.PositiveSequenceVoltage, _uifResults.SYM.Up.A, _uifResults.SYM.Up.phase)
                .MapTotals(QuantityType.PositiveSequenceCurrent, _uifResults.SYM.Ip.A, _uifResults.SYM.Ip.phase)
                .MapTotals(QuantityType.NegativeSequenceVoltage, _uifResults.SYM.Um.A, _uifResults.SYM.Um.phase)
                .MapTotals(QuantityType.NegativeSequenceCurrent, _uifResults.SYM.Im.A, _uifResults.SYM.Im.phase);


            //Voltages

            _mapperVector.SetQType(QuantityType.Voltage)
                .Map(PhaseType.Line, 0, neutralDetails.HARM_U[1].Value, neutralDetails.PHASE_U)
                .Map(PhaseType.Line, 1, _uifResults.L1.HARM_U[1].Value, _uifResults.L1.PHASE_U)
                .Map(PhaseType.Line, 2, _uifResults.L2.HARM_U[1].Value, _uifResults.L2.PHASE_U)
                .Map(PhaseType.Line, 3, _uifResults.L3.HARM_U[1].Value, _uifResults.L3.PHASE_U)
                .Map(PhaseType.Line, 1, _uifResults.L12.HARM_U[1].Value, _uifResults.L12.PHASE_U)
                .Map(PhaseType.Line, 2, _uifResults.L23.HARM_U[1].Value, _uifResults.L23.PHASE_U)
                .Map(PhaseType.Line, 3, _uifResults.L31.HARM_U[1].Value, _uifResults.L31.PHASE_U);

            //Currents
            _mapperVector.SetQType(QuantityType.Current)
                .Map(PhaseType.Line, 0, neutralDetails.HARM_I[1].Value, neutralDetails.PHASE_I)
                .Map(PhaseType.Line, 1, _uifResults.L1.HARM_I[1].Value, _uifResults.L1.PHASE_I)
                .Map(PhaseType.Line, 2, _uifResults.L2.HARM_I[1].Value, _uifResults.L2.PHASE_I)
                .Map(PhaseType.Line, 3, _uifResults.L3.HARM_I[1].Value, _uifResults.L3.PHASE_I)
                .Map(PhaseType.Line, 1, _uifResults.L12.HARM_I[1].Value, _uifResults.L12.PHASE_I)
                .Map(PhaseType.Line, 2, _uifResults.L23.HARM_I[1].Value, _uifResults.L23.PHASE_I)
                .Map(PhaseType.Line, 3, _uifResults.L31.HARM_I[1].Value, _uifResults.L31.PHASE_I);
        }

        /// <summary>
        /// Vectors the filter excludes are dropped. The result is filtered lazily over the mapper's
        /// live list.
        /// </summary>
        public IEnumerable<VectorValue> GetFilteredValues()
        {
            // Entries whose strings failed to parse were never added, so only parsed vectors reach
            // the filter. A Map call made after this returns but before enumeration is still seen.
            return _mapperVector.GetVectors().Where(s => !_filter.ShouldBeExcluded(s));
        }
    }
}
