/*
 * Lists the target phase types for a quantity: Voltage first yields Line, Current first yields
 * Phase, and every quantity then yields the record's own phase type.
 */
namespace Elsalix.PowerView.PQ
{
    using System.Collections.Generic;
    using Elsalix.PowerView.Common;

    public class CodigoDeRedPhaseType : ITargetPhaseType
    {
        private readonly PQDataSingleRecord _rec;

        public CodigoDeRedPhaseType(PQDataSingleRecord rec)
        {
            _rec = rec;
        }

        public IEnumerable<PhaseType> GetPhase(QuantityType qType)
        {
            if (qType == QuantityType.Voltage)
            {
                yield return PhaseType.Line;
            }

            if (qType == QuantityType.Current)
            {
                yield return PhaseType.Phase;
            }

            // Reached for every quantity, so Voltage and Current get two entries, which can be
            // equal.
            yield return _rec.GetPhaseType();
        }
    }
}
