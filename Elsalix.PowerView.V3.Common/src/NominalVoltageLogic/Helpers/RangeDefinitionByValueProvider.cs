/*
 * Picks the first range definition that contains a given value. For each candidate, the value is
 * moved from its own prefix to the range's prefix by the BasicScaler. It is then rounded to the
 * range's decimal places and checked against Start and End, both inclusive. If nothing matches,
 * the shared EmptyRange is returned.
 */
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base;
using Elsalix.PowerView.PQ;
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers
{
    public class RangeDefinitionByValueProvider : IRangeDefinitionByValueProvider
    {
        private readonly BasicScaler _basicScaler;

        public RangeDefinitionByValueProvider(BasicScaler basicScaler)
        {
            _basicScaler = basicScaler;
        }

        public RangeDefinitionInfo GetRangeDefinitionForValue(float value, UnitPrefix valuePrefix, IEnumerable<RangeDefinitionInfo> rangeDefinitions)
        {
            RangeDefinitionInfo rangeDefinitionInfo = RangeDefinitionInfo.EmptyRange;

            foreach (var rangeDefinitionInformation in rangeDefinitions)
            {
                // Math.Round uses its default midpoint-to-even rounding, and it runs before the
                // bounds check. For example, a value of 230 with no prefix fails 50..99 and
                // matches 100..999.
                var valueWithNewPrefix = Math.Round(_basicScaler.ChangePrefix(valuePrefix, value, rangeDefinitionInformation.Prefix), rangeDefinitionInformation.DecimalPlaces);

                if (valueWithNewPrefix >= rangeDefinitionInformation.Start
                    && valueWithNewPrefix <= rangeDefinitionInformation.End)
                {
                    rangeDefinitionInfo = rangeDefinitionInformation;
                    // The scan stops at the first hit, so the enumeration order decides which of
                    // several overlapping ranges wins.
                    break;
                }
            }

            return rangeDefinitionInfo;
        }
    }
}
