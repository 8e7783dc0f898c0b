/*
 * Supplies power-quality criteria for a given standard and settings by matching each criterion's
 * quantity type against a measurement's quantity type, in either direction. The criteria list is
 * shared and can be replaced through List, and later lookups see the new list. Event-type lookups
 * yield no criteria.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    public class EvmenoCriteriaProvider : IPQCriteriaProvider
    {
        private readonly PQStandard _standard;
        private readonly AnalysisSettings _settings;
        private IList<PQCriteria> _criteriaList;

        public PQStandard Standard { get { return _standard; } }
        public AnalysisSettings Settings { get { return _settings; } }
        /// <summary>
        /// Replacing the list changes what every later GetCriteriaFor and
        /// GetMeasurementsForCriteria call returns, because both read this field each time.
        /// </summary>
        public IList<PQCriteria> List { get { return _criteriaList; } set { _criteriaList = value; } }

        public EvmenoCriteriaProvider(PQStandard standard, AnalysisSettings settings, IList<PQCriteria> criteriaList)
        {
            _standard = standard;
            _settings = settings;
            _criteriaList = criteriaList;
        }

        /// <summary>
        /// Deferred query: the list is filtered when the result is enumerated, so a list swapped in
        /// before then is the one read.
        /// </summary>
        public IEnumerable<PQCriteria> GetCriteriaFor(IPQMeasurementInfo measurement)
        {
            return
                _criteriaList.Where(x => x.QuantityInfo.QuantityType == measurement.QuantityInfo.QuantityType);
        }

        /// <summary>
        /// Unlike the criteria lookup, ToList evaluates at once, so the caller gets a fixed
        /// snapshot of the matching measurements.
        /// </summary>
        public IEnumerable<IPQMeasurementInfo> GetMeasurementsForCriteria(PQCriteria criteria, IEnumerable<IPQMeasurementInfo> measurements)
        {
            return measurements.Where(m => m.QuantityInfo.QuantityType == criteria.QuantityInfo.QuantityType).ToList();
        }

        /// <summary>
        /// Event criteria are not provided here: the result is always empty, whatever the event
        /// type.
        /// </summary>
        public IEnumerable<PQCriteria> GetCriteriaFor(EventType eType)
        {
            return Enumerable.Empty<PQCriteria>();
        }
    }
}
