/*
 * Averages one stored measurement channel, picked by quantity type, interval type, phase type and
 * phase number, after dropping its NaN samples, with the averaging calculator chosen per quantity
 * type by AverageCalculatorProvider. The average is then rescaled to a requested unit prefix.
 * CalculateAvg needs the constructor that takes measurements, since the parameterless one leaves
 * the collection null.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.V3.Common.Calculator;

namespace Elsalix.PowerView.PQ.VoltageQuality
{
    /// <summary>
    /// The phase numbers CalculateAvg looks up: the current of phases 1..3, and the current
    /// unbalance, whose channel carries no phase number.
    /// </summary>
    public enum QualityParameters
    {
        Current_Unbalance = 0,
        Current_L1 = 1,
        Current_L2 = 2,
        Current_L3 = 3,
    }

    public class QualityCalculator
    {
        private readonly IEnumerable<IMeasurementInfo> _measurements;

        public QualityCalculator()
        {
        }

        public QualityCalculator(IEnumerable<IMeasurementInfo> measurements)
        {
            _measurements = measurements;
        }

        public double CalculateAvg(int phase, QuantityType qType, IntervalType iType, PhaseType pType,
            UnitPrefix targetUnitPrefix = UnitPrefix.None)
        {
            AverageCalculatorProvider averageCalculatorProvider = new AverageCalculatorProvider();
            ICalculator averageCalculator = averageCalculatorProvider.GetCalculator(qType);

            // If several channels match, only the first in enumeration order is averaged.
            IMeasurementInfo element = _measurements
                .Where(x => x.QuantityInfo.QuantityType == qType)
                .Where(x => x.IntervalType == iType)
                .Where(x => x.QuantityInfo.PhaseType == pType)
                .Where(x => x.QuantityInfo.PhaseNumber == phase)
                .FirstOrDefault();

            if (element == null)
            {
                return double.NaN;
            }

            var list = element.Data.ToList();
            double ratio = GetRescaleRatio(element, targetUnitPrefix);

            // Only NaN is removed here; infinities stay in the list and are left to the
            // calculator.
            list.RemoveAll(float.IsNaN);
            double newResult = averageCalculator.Calculate(list);

            // Dividing by target ratio / source ratio converts the average: if the target prefix
            // ratio is 1000 times the element's, the average is divided by 1000.
            return newResult / ratio;
        }

        private double GetRescaleRatio(IMeasurementInfo element, UnitPrefix targetUnitPrefix)
        {
            double elementRatio = PQConversion.GetRatioFromUnitPrefix(element.UnitInfo.UnitPrefix);
            double newRatio = PQConversion.GetRatioFromUnitPrefix(targetUnitPrefix);

            double ratio = newRatio / elementRatio;

            return ratio;
        }

        /// <summary>
        /// Same ratio as the private overload, taken from two bare prefixes; callers divide a value
        /// by it to move that value to targetUnitPrefix.
        /// </summary>
        public double GetRescaleRatio(UnitPrefix unitPrefix, UnitPrefix targetUnitPrefix)
        {
            double elementRatio = PQConversion.GetRatioFromUnitPrefix(unitPrefix);
            double newRatio = PQConversion.GetRatioFromUnitPrefix(targetUnitPrefix);

            double ratio = newRatio / elementRatio;

            return ratio;
        }
    }
}
