/*
 * Maps a quantity type to the phase types its values are read under for EN 50160 data. Frequency
 * and the two unbalance quantities yield Totals, and Voltage yields two entries, Line then Phase.
 * Flicker PLT and every other quantity defer to the wrapped record's own phase type.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    public class En50160TargetPhaseType : ITargetPhaseType
    {
        private readonly PQDataSingleRecord _rec;
        /// <summary>
        /// The record is only stored here. GetPhase is an iterator, so _rec.GetPhaseType() runs
        /// when the result is enumerated, once for each enumeration.
        /// </summary>
        public En50160TargetPhaseType(PQDataSingleRecord rec)
        {
            _rec = rec;
        }

        /// <summary>
        /// Get phase value by specified quantity type
        /// </summary>
        /// <param name="qType"> Qantiy Type </param>
        /// <returns> Phase value </returns>
        public IEnumerable<PhaseType> GetPhase(QuantityType qType)
        {
            switch (qType)
            {
                case QuantityType.Frequency:
                    yield return PhaseType.Totals;
                    break;
                case QuantityType.Voltage:
                    // for Voltage quantity type, return Line and Phase PhaseTyoe
                    yield return PhaseType.Line;
                    yield return PhaseType.Phase;
                    break;
                case QuantityType.FlickerPLT:
                    yield return _rec.GetPhaseType();
                    break;
                case QuantityType.VoltageUnsymmetryNegative:
                    yield return PhaseType.Totals;
                    break;
                case QuantityType.NegativeSequenceVoltageRatio:
                    yield return PhaseType.Totals;
                    break;
                default:
                    yield return _rec.GetPhaseType();
                    break;
            }
        }
    }
}
