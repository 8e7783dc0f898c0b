/*
 * Classifies the ratio pem/pax into power characteristic A or B. Each check in the list tests its
 * own inclusive range and the first success is returned; when neither matches, a failed Result is
 * returned.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public class PowerCharacteristicsTester : IPowerCharacteristicsTester
    {
        /// <summary>
        /// The ranges (0.1–0.2 and 0.6–1.0) do not overlap, so at most one entry can succeed and
        /// the order only affects which is tried first.
        /// </summary>
        private readonly IList<ICharacteristics> _characteristics = new List<ICharacteristics>
        {
            new CharacteristicsA(),
            new CharacteristicsB(),
        };

        public Result<PowerCharacteristicsType> GetCharacteristics(float pem, float pax)
        {
            // Example: pem 15, pax 100 gives 0.15, which is A; 0.4 falls between the ranges and
            // fails. A zero pax gives infinity or NaN, which fails both checks.
            var result = pem / pax;

            foreach (var c in _characteristics)
            {
                var r = c.Calculate(result);
                if (r.Success)
                {
                    return r;
                }
            }

            // The per-check failure messages are dropped; only this message reaches the caller.
            return Result.Fail<PowerCharacteristicsType>("PowerCharacteristicsTester");
        }

        private interface ICharacteristics
        {
            Result<PowerCharacteristicsType> Calculate(float result);
        }

        private sealed class CharacteristicsA : ICharacteristics
        {
            public Result<PowerCharacteristicsType> Calculate(float result)
            {
                // The float is widened to double for these comparisons, so a ratio of exactly 0.2f
                // becomes slightly above 0.2 and fails this check.
                if (!(0.1 <= result && result <= 0.2))
                {
                    return Result.Fail<PowerCharacteristicsType>("CharacteristicsA");
                }

                return Result.Ok(PowerCharacteristicsType.A);
            }
        }

        private sealed class CharacteristicsB : ICharacteristics
        {
            public Result<PowerCharacteristicsType> Calculate(float result)
            {
                if (!(0.6 <= result && result <= 1.0))
                {
                    return Result.Fail<PowerCharacteristicsType>("CharacteristicsB");
                }

                return Result.Ok(PowerCharacteristicsType.B);
            }
        }
    }
}
