/*
 * Adds the universal factor channel for each row of the table (power factor and displacement
 * factor, positive and negative) to every record that holds both the inductive and the capacitive
 * channel of a phase. Each interval type of the inductive channel is paired with the same interval
 * type of the capacitive one, and the combined series takes the inductive unit. The record is
 * changed in place.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PQ.Calculator
{
    /// <summary>
    /// Adds the universal power factor where a record holds only its inductive and capacitive
    /// parts: in each interval the part whose magnitude is larger (the other one is zero, as the
    /// load is either inductive or capacitive).
    /// </summary>
    public class DependentUniversalPowerFactorCalculator
    {
        private static readonly QuantityType[,] Parts =
        {
            { QuantityType.PowerFactorUniversalPositive, QuantityType.PowerFactorInductivePositive, QuantityType.PowerFactorCapacitivePositive },
            { QuantityType.PowerFactorUniversalNegative, QuantityType.PowerFactorInductiveNegative, QuantityType.PowerFactorCapacitiveNegative },
            { QuantityType.DisplacementFactorUniversalPositive, QuantityType.DisplacementFactorInductivePositive, QuantityType.DisplacementFactorCapacitivePositive },
            { QuantityType.DisplacementFactorUniversalNegative, QuantityType.DisplacementFactorInductiveNegative, QuantityType.DisplacementFactorCapacitiveNegative },
        };

        public void PostProcess(PQData pqData)
        {
            foreach (var pqRecord in pqData.PQDataRecords.Select(r => r.PQRecord).Where(r => r != null))
            {
                for (int row = 0; row < Parts.GetLength(0); row++)
                {
                    AddUniversal(pqRecord, Parts[row, 0], Parts[row, 1], Parts[row, 2]);
                }
            }
        }

        private static void AddUniversal(PQRecord pqRecord, QuantityType universal, QuantityType inductive, QuantityType capacitive)
        {
            foreach (var inductiveChannel in pqRecord.GetChannels(inductive).ToList())
            {
                var info = inductiveChannel.QuantityInfo;
                bool SamePhase(PQChannel c) => c.QuantityInfo.PhaseType == info.PhaseType && c.QuantityInfo.PhaseNumber == info.PhaseNumber;
                var capacitiveChannel = pqRecord.FindChannel(c => c.QuantityInfo.QuantityType == capacitive && SamePhase(c));
                // Needs a capacitive channel with the same phase type and number. The phase is
                // also skipped where a universal channel already exists, so existing values are
                // kept and a second run adds nothing.
                if (capacitiveChannel == null || pqRecord.FindChannel(c => c.QuantityInfo.QuantityType == universal && SamePhase(c)) != null)
                {
                    continue;
                }

                var universalChannel = new PQChannel(info.SetQuantityType(universal));
                foreach (var ind in inductiveChannel.PQMeasurements)
                {
                    var cap = capacitiveChannel.FindMeasurement(ind.IntervalType);
                    // Interval types that the capacitive channel lacks, or holds with another
                    // length, are left out of the universal channel.
                    if (cap == null || cap.Length != ind.Length)
                    {
                        continue;
                    }
                    var values = new float[ind.Length];
                    for (int i = 0; i < values.Length; i++)
                    {
                        // The larger magnitude wins and a tie goes to the inductive value:
                        // inductive 0 and capacitive 0.85 give 0.85, and both 0 give the inductive
                        // 0.
                        values[i] = Math.Abs(ind[i]) >= Math.Abs(cap[i]) ? ind[i] : cap[i];
                    }
                    universalChannel.PQMeasurements.Add(new PQMeasurement(ind.IntervalType, ind.UnitInfo, values));
                }
                // If no interval type could be paired, no empty channel is added.
                if (universalChannel.PQMeasurements.Count > 0)
                {
                    pqRecord.AddChannel(universalChannel);
                }
            }
        }
    }
}
