/*
 * Classifies the relative voltage deviation (uref − uem) / un into characteristic A, B or C. The
 * checks are tried in list order and the first success wins; if none matches, a failed Result is
 * returned. The inclusive ranges are A 0.025 to 0.05, B −0.01 to 0.01 and C −0.05 to −0.025. They
 * are disjoint, so values in the gaps, such as 0.02, fail.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public class VoltageCharacteristicsTester : IVoltageCharacteristicsTester
    {
        private readonly IList<ICharacteristics> _characteristics = new List<ICharacteristics>
        {
            new CharacteristicsA(),
            new CharacteristicsB(),
            new CharacteristicsC(),
        };

        public Result<VoltageCharacteristicsType> GetCharacteristics(float uref, float uem, float un)
        {
            // Example: uref 230, uem 222, un 230 gives 8/230 ≈ 0.035, which is A; uem 236 gives
            // about −0.026, which is C. A zero un gives infinity or NaN, which fails every check.
            var result = (uref - uem) / un;

            foreach (var c in _characteristics)
            {
                var r = c.Calculate(result);
                if (r.Success)
                {
                    return r;
                }
            }

            // The failure messages of the individual checks are not passed on.
            return Result.Fail<VoltageCharacteristicsType>("Error");
        }

        private interface ICharacteristics
        {
            Result<VoltageCharacteristicsType> Calculate(float result);
        }

        private sealed class CharacteristicsA : ICharacteristics
        {
            public Result<VoltageCharacteristicsType> Calculate(float result)
            {
                if (0.025 <= result && result <= 0.05)
                {
                    return Result.Ok(VoltageCharacteristicsType.A);
                }

                return Result.Fail<VoltageCharacteristicsType>("Error");
            }
        }

        private sealed class CharacteristicsB : ICharacteristics
        {
            public Result<VoltageCharacteristicsType> Calculate(float result)
            {
                if (-0.010 <= result && result <= 0.01)
                {
                    return Result.Ok(VoltageCharacteristicsType.B);
                }

                return Result.Fail<VoltageCharacteristicsType>("Error");
            }
        }

        private sealed class CharacteristicsC : ICharacteristics
        {
            public Result<VoltageCharacteristicsType> Calculate(float result)
            {
                // The comparisons are written from the negative side, so this accepts results from
                // −0.05 up to −0.025 inclusive.
                if (-0.025 >= result && result >= -0.05)
                {
                    return Result.Ok(VoltageCharacteristicsType.C);
                }

                return Result.Fail<VoltageCharacteristicsType>("Error");
            }
        }
    }
}
