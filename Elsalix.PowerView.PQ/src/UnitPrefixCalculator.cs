using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// Class provides calculated unit prefixes for all quantities of interest.
    /// </summary>
    public class UnitPrefixCalculator
    {
        /// <summary>
        /// Quantities left out of prefix scaling: voltage and current peak, max and min values.
        /// They keep their own prefix.
        /// </summary>
        private readonly List<QuantityType> _quantitiesToExclude;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitPrefixCalculator"/> class.
        /// </summary>
        public UnitPrefixCalculator()
        {
            _quantitiesToExclude = new List<QuantityType>
            {
                QuantityType.VoltageMaxPeak,
                QuantityType.VoltageMaxPeakRmsSincePeakReset,
                QuantityType.VoltageMaxRmsSincePeakReset,
                QuantityType.VoltageMinPeak,
                QuantityType.VoltageMinRmsSincePeakReset,

                QuantityType.CurrentMaxPeak,
                QuantityType.CurrentMaxPeakRmsSincePeakReset,
                QuantityType.CurrentMaxRmsSincePeakReset,
                QuantityType.CurrentMinPeak,
                QuantityType.CurrentMinRmsSincePeakReset,
            };
        }

        /// <summary>
        /// Processes the specified data and calculates the unit prefixes for all qualifying quentities.
        /// </summary>
        /// <param name="pqDataSingleRecord">The Power Quality data.</param>
        public void Process(PQDataSingleRecord pqDataSingleRecord)
        {
            // Only quantities whose type is not in the exclusion list take part, both in finding
            // the maximum and in rescaling.
            GetPrefixes(pqDataSingleRecord.PQRecord.GetAllQuantitiesWhichSupportScalingFiltered(x => !_quantitiesToExclude.Contains(x.QuantityType)));
        }

        /// <summary>
        /// Calculates the unit prefixes for all specified values.
        /// </summary>
        /// <param name="scaledValues">The scaled values.</param>
        private static void GetPrefixes(IEnumerable scaledValues)
        {
            // A fresh calculator per call, so maximums from one record never leak into another.
            var unitPrefixCalculator = new InternalCalculator();
            // The order matters: all maximums per unit must be collected before a prefix is
            // chosen, and the prefix must be chosen before any value is rescaled.
            GetMaxValueForUnit(unitPrefixCalculator, scaledValues);
            unitPrefixCalculator.GetDivisorRatioAndUnitPrefix();
            RescaleAllValues(unitPrefixCalculator, scaledValues);
        }

        /// <summary>
        /// Performs the actual magnitude scaling of the specified values.
        /// </summary>
        /// <param name="unitPrefixCalculator">The unit prefix calculator.</param>
        /// <param name="scaledValues">The scaled values.</param>
        private static void RescaleAllValues(InternalCalculator unitPrefixCalculator, IEnumerable scaledValues)
        {
            // Runs in parallel. Each item only touches its own value and reads the shared
            // calculator, which no longer changes at this point.
            Parallel.ForEach(scaledValues.Cast<ISupportUnitPrefixScaling>(), singleValue =>
            {
                var unitInfo = singleValue.UnitInfo;
                // Values with no unit, percent or an unknown unit keep their prefix. This must
                // match the filter in GetMaxValueForUnit, or values would be rescaled against a
                // maximum they never fed.
                if (unitInfo.Unit == default(Unit) || unitInfo.Unit == Unit.Percent || unitInfo.Unit == Unit.Unknown) return;

                if (singleValue is PQAlarm || singleValue is PQEvent || singleValue is PQRvc || singleValue is PQSignallingEvent) return;

                // The value's current prefix ratio is folded into the new scale, so a value
                // already in kilo is first brought back to base units.
                var quantityUnitPrefixRatio = PQConversion.GetRatioFromUnitPrefix(singleValue.UnitInfo.UnitPrefix);
                singleValue.ChangePrefix(unitPrefixCalculator.GetUnitPrefix(unitInfo.Unit));
                singleValue.Rescale(unitPrefixCalculator.GetUnitScale(unitInfo.Unit) * quantityUnitPrefixRatio);
            });
        }

        /// <summary>
        /// Gets the maximum value found in the specified values.
        /// </summary>
        /// <param name="unitPrefixCalculator">The unit prefix calculator.</param>
        /// <param name="scaledValues">The scaled values.</param>
        private static void GetMaxValueForUnit(InternalCalculator unitPrefixCalculator, IEnumerable scaledValues)
        {
            // Alarms, events, RVCs and signalling events are skipped, so counts never push the
            // prefix of a physical quantity.
            foreach (ISupportUnitPrefixScaling singleValue in scaledValues)
            {
                if (singleValue is PQAlarm || singleValue is PQEvent || singleValue is PQRvc || singleValue is PQSignallingEvent) continue;

                var unitInfo = singleValue.UnitInfo;
                if (unitInfo.Unit == default(Unit) || unitInfo.Unit == Unit.Percent || unitInfo.Unit == Unit.Unknown) continue;
                
                // The average absolute value is brought to base units before comparing, so values
                // stored with different prefixes compare fairly.
                unitPrefixCalculator.FindMaxAbsoluteValueForThisUnit(unitInfo.Unit, singleValue.AvgAbsoluteValue * PQConversion.GetRatioFromUnitPrefix(singleValue.UnitInfo.UnitPrefix));
            }
        }
    }
}
