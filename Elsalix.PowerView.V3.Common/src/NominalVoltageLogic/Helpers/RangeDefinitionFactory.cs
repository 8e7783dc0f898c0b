/*
 * Lazily yields five fixed ranges in rising magnitude: 50–99 and 100–999 as whole numbers without
 * a prefix, then kilo ranges 1–9.9 with two decimals, 10–99 with one decimal and 100–990 as whole
 * numbers.
 */
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base;
using Elsalix.PowerView.PQ;
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers
{
    public class RangeDefinitionFactory : IRangeDefinitionFactory
    {
        public IEnumerable<RangeDefinitionInfo> Create()
        {
            // Constructor arguments are start, decimal places, prefix and end, so the bounds are
            // not side by side.
            yield return new RangeDefinitionInfo(50, 0, UnitPrefix.None, 99);
            yield return new RangeDefinitionInfo(100, 0, UnitPrefix.None, 999);
            yield return new RangeDefinitionInfo(1, 2, UnitPrefix.Kilo, 9.9F);
            yield return new RangeDefinitionInfo(10, 1, UnitPrefix.Kilo, 99);
            yield return new RangeDefinitionInfo(100, 0, UnitPrefix.Kilo, 990);
        }
    }
}
