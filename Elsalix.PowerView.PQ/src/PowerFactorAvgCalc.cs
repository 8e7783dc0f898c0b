/*
 * Averages the total power factor of a set of measurements. GetPowerFactorResults finds the
 * capacitive and inductive Totals RmsAvg measurements with phase number 0, preferring the vector
 * variants. It combines their data with a SumByArrayElementsCalculator and wraps the result as a
 * measurement on a new channel. Calculate then drops NaN samples and averages the rest with the
 * calculator supplied for VectorPowerFactorCapacitivePositive.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.V3.Common.Calculator;

namespace Elsalix.PowerView.PQ
{
    public class PowerFactorAvgCalc
    {
        private readonly IList<IMeasurementInfo> _measurements;
        private readonly IArrayElementsCalculator _arrayElementsCalculator = new SumByArrayElementsCalculator();

        public PowerFactorAvgCalc(IList<IMeasurementInfo> measurements)
        {
            _measurements = measurements;
        }

        private IMeasurementInfo GetPowerCapacitive()
        {
            // Falls back to the non-vector quantity only when no vector measurement is found, and
            // returns null if neither exists.
            var capacitive = GetMeasurement(0, QuantityType.VectorPowerFactorCapacitivePositive, IntervalType.RmsAvg, PhaseType.Totals);
            if (capacitive == null)
                capacitive = GetMeasurement(0, QuantityType.PowerFactorCapacitivePositive, IntervalType.RmsAvg, PhaseType.Totals);
            return capacitive;
        }

        private IMeasurementInfo GetPowerFactorInductive()
        {
            var inductive = GetMeasurement(0, QuantityType.VectorPowerFactorInductivePositive, IntervalType.RmsAvg, PhaseType.Totals);
            if (inductive == null)
                inductive = GetMeasurement(0, QuantityType.PowerFactorInductivePositive, IntervalType.RmsAvg, PhaseType.Totals);
            return inductive;
        }

        public PQMeasurement GetPowerFactorResults()
        {
            IMeasurementInfo capacitive = GetPowerCapacitive();
            IMeasurementInfo inductive = GetPowerFactorInductive();
            IPQMeasurementInfo measurementInfo = capacitive;

            // Both parts are needed. If either is missing, the result is a measurement built from
            // IntervalType.Undefined alone.
            if (capacitive == null || inductive == null) return new PQMeasurement(IntervalType.Undefined);

            var data = _arrayElementsCalculator.Calculate(capacitive.Data, inductive.Data).ToList();

            // The channel's quantity type is the capacitive measurement's type with qualifier and
            // sign removed. The new measurement reuses the capacitive interval type and unit.
            PQChannel channel = new PQChannel(new QuantityInfo(PQConversion.GetQuantityTypeWithoutQualifierAndSign(measurementInfo.QuantityInfo.QuantityType), PhaseType.Totals));
            channel.AddMeasurement(new PQMeasurement(capacitive.IntervalType, capacitive.UnitInfo.Unit, data.ToArray()));
            return channel.PQMeasurements.First();
        }

        public double Calculate()
        {
            var asArr = GetPowerFactorResults().AsArray;
            if (asArr == null) return double.NaN;
            
            var listWithoutNan = asArr.ToList();
            // NaN never equals NaN under ==, but Equals treats NaN as equal to itself, so this
            // removes every NaN sample.
            listWithoutNan.RemoveAll(x => x.Equals(float.NaN)); // remove NaN values
            // The averaging calculator is always the one for VectorPowerFactorCapacitivePositive,
            // whichever quantity types were found.
            var average = new AverageCalculatorProvider().GetCalculator(QuantityType.VectorPowerFactorCapacitivePositive);
            return average.Calculate(listWithoutNan);
        }

        /// <summary>
        /// Returns the first measurement in list order that meets all four conditions, or null.
        /// </summary>
        private IMeasurementInfo GetMeasurement(int phase, QuantityType qType, IntervalType iType, PhaseType pType)
        {
            return _measurements.Where(x => x.QuantityInfo.QuantityType == qType)
                .Where(x => x.IntervalType == iType)
                .Where(x => x.QuantityInfo.PhaseType == pType)
                .Where(x => x.QuantityInfo.PhaseNumber == phase)
                .FirstOrDefault();
        }
    }
}
