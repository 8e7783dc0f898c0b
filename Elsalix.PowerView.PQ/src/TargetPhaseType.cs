/*
 * Reports one phase type for any quantity: the wrapped record's own phase type. qType is ignored,
 * and the record is read lazily when the result is enumerated.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// Get phase type from PQ source
    /// </summary>
    public class TargetPhaseType : ITargetPhaseType
    {
        private readonly PQDataSingleRecord _rec;
        public TargetPhaseType(PQDataSingleRecord rec)
        {
            _rec = rec;
        }

        public IEnumerable<PhaseType> GetPhase(QuantityType qType)
        {
            yield return _rec.GetPhaseType();
        }
    }
}
