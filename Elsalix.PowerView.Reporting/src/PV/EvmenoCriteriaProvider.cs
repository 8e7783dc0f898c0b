/*
 * Hands out Evmeno power-quality criteria from a list supplied by the caller, pairing criteria and
 * measurements by quantity type alone. Phase, harmonic number and interval type are never
 * compared, and no criteria are returned for event types.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.PV
{
    public class EvmenoCriteriaProvider : IPQCriteriaProvider
    {
        private readonly PQStandard _standard;
        private readonly AnalysisSettings _settings;
        private IList<PQCriteria> _criteriaList;

        public PQStandard Standard
        {
            get { return _standard; }
        }

        public AnalysisSettings Settings
        {
            get { return _settings; }
        }

        public IList<PQCriteria> List
        {
            get { return _criteriaList; }
            set { _criteriaList = value; }
        }

        

        public EvmenoCriteriaProvider(PQStandard standard, AnalysisSettings settings, IList<PQCriteria> criteriaList)
        {
            _standard = standard;
            _settings = settings;
            _criteriaList = criteriaList;
        }

        /// <summary>
        /// Each measurement must implement ISupportQuantityInfo or the cast throws, but only once
        /// the result is enumerated. The query is lazy, so it sees the list's contents at
        /// enumeration time.
        /// </summary>
        public IEnumerable<PQCriteria> GetCriteriaFor(IPQMeasurementInfo measurement)
        {
            return _criteriaList.Where(x => x.QuantityInfo.QuantityType == ((ISupportQuantityInfo) measurement).QuantityInfo.QuantityType);
        }

        /// <summary>
        /// Unlike GetCriteriaFor, this runs the filter at once through ToList.
        /// </summary>
        public IEnumerable<IPQMeasurementInfo> GetMeasurementsForCriteria(PQCriteria criteria, IEnumerable<IPQMeasurementInfo> measurements)
        {
            return measurements.Where(m => ((ISupportQuantityInfo) m).QuantityInfo.QuantityType == criteria.QuantityInfo.QuantityType).ToList();
        }

        public IEnumerable<PQCriteria> GetCriteriaFor(EventType eType)
        {
            return Enumerable.Empty<PQCriteria>();
        }
        
        
    }
}
