using System;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.TaskDialogs
{
    /// <summary>
    /// Recalculates the voltage unbalance of a record: each interval's negative-sequence unbalance
    /// (in % of the positive sequence) from the three line-to-line voltages of the same interval
    /// kind, u2 = sqrt((1 - sqrt(3 - 6b)) / (1 + sqrt(3 - 6b))) * 100 with
    /// b = (U12^4 + U23^4 + U31^4) / (U12^2 + U23^2 + U31^2)^2. The record's unbalance values are
    /// replaced; a record without the three line voltages or the unbalance channel is left as it is.
    /// </summary>
    public class UnbalanceRepair
    {
        private readonly PQDataSingleRecord _record;

        public UnbalanceRepair(PQDataSingleRecord record)
        {
            _record = record;
        }

        public void Repair()
        {
            var record = _record.PQRecord;
            var unbalance = record.FindChannel(c => c.QuantityInfo.QuantityType == QuantityType.VoltageUnsymmetryNegative);
            var lines = Enumerable.Range(1, 3)
                .Select(n => record.FindChannel(c => c.QuantityInfo.QuantityType == QuantityType.Voltage
                    && c.QuantityInfo.PhaseType == PhaseType.Line && c.QuantityInfo.PhaseNumber == n))
                .ToArray();
            if (unbalance == null || lines.Any(l => l == null))
            {
                return;
            }

            foreach (var target in unbalance.PQMeasurements.Where(m => m.AsArray != null))
            {
                var values = lines.Select(l => l.FindMeasurement(target.IntervalType)?.AsArray).ToArray();
                if (values.Any(v => v == null))
                {
                    continue;
                }
                int count = Math.Min(target.AsArray.Length, values.Min(v => v.Length));
                for (int i = 0; i < count; i++)
                {
                    target.AsArray[i] = (float)NegativeSequenceUnbalance(values[0][i], values[1][i], values[2][i]);
                }
                target.CalculateFeatureValues();
            }
        }

        private static double NegativeSequenceUnbalance(double u12, double u23, double u31)
        {
            double squares = u12 * u12 + u23 * u23 + u31 * u31;
            if (squares == 0)
            {
                return 0;
            }
            double beta = (Math.Pow(u12, 4) + Math.Pow(u23, 4) + Math.Pow(u31, 4)) / (squares * squares);
            double root = Math.Sqrt(Math.Max(0, 3 - 6 * beta));
            return Math.Sqrt((1 - root) / (1 + root)) * 100;
        }
    }
}
