/*
 * Combines a power classification and a voltage classification of one operating point into a
 * CharacteristicsResult, and lets each (power, voltage) pair succeed at most once per instance.
 * GetResult asks the power tester first and only on its success asks the voltage tester. It then
 * rejects the pair if already recorded, and records it only when the voltage result succeeded too.
 * _knownPoints persists across calls, so the same inputs can succeed once and fail afterwards;
 * results depend on call order.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public class CharacteristicsTester : ICharacteristicsCalculator
    {
        private readonly IPowerCharacteristicsTester _powerCharacteristicsTester;
        private readonly IVoltageCharacteristicsTester _voltageCharacteristicsTester;

        /// <summary>
        /// Pairs already returned as Ok; a repeat of any of them makes GetResult fail.
        /// </summary>
        private readonly HashSet<Tuple<PowerCharacteristicsType, VoltageCharacteristicsType>> _knownPoints = new HashSet<Tuple<PowerCharacteristicsType, VoltageCharacteristicsType>>();

        public CharacteristicsTester(IPowerCharacteristicsTester powerCharacteristicsTester,
            IVoltageCharacteristicsTester voltageCharacteristicsTester)
        {
            _powerCharacteristicsTester = powerCharacteristicsTester;
            _voltageCharacteristicsTester = voltageCharacteristicsTester;
        }

        public Elsalix.PowerView.Common.Result<CharacteristicsResult> GetResult(float pem, float pMax, float uRef, float uem, float un)
        {
            var powerCharacteristicsTesterResult = _powerCharacteristicsTester.GetCharacteristics(pem, pMax);
            if (powerCharacteristicsTesterResult.Success)
            {
                var voltageCharacteristicsTesterResult = _voltageCharacteristicsTester.GetCharacteristics(uRef, uem, un);
                var item = new Tuple<PowerCharacteristicsType, VoltageCharacteristicsType>(
                    powerCharacteristicsTesterResult.Value, voltageCharacteristicsTesterResult.Value);
                // The duplicate check runs before the voltage result's Success is looked at, so a
                // known pair fails here either way.
                if (_knownPoints.Contains(item))
                    return Elsalix.PowerView.Common.Result.Fail<CharacteristicsResult>("Error");

                if (voltageCharacteristicsTesterResult.Success)
                {
                    var result = new CharacteristicsResult()
                    {
                        PowerCharacteristicsType = powerCharacteristicsTesterResult.Value,
                        VoltageCharacteristicsType = voltageCharacteristicsTesterResult.Value
                    };
                    // Recorded only on success, so a failing voltage result never blocks later
                    // calls with the same pair.
                    _knownPoints.Add(item);
                    return Elsalix.PowerView.Common.Result.Ok(result);
                }
            }

            return Elsalix.PowerView.Common.Result.Fail<CharacteristicsResult>("Error");
        }
    }

    public class CharacteristicsResult
    {
        public PowerCharacteristicsType PowerCharacteristicsType { get; set; }
        public VoltageCharacteristicsType VoltageCharacteristicsType { get; set; }
    }
}
