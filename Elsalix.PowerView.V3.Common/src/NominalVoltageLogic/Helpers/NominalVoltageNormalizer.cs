/*
 * Moves a value into a range definition's unit prefix and precision: the scaler converts it from
 * the given prefix to rangeDef.Prefix, then it is rounded to rangeDef.DecimalPlaces.
 */
using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.NominalVoltageLogic.Base;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers
{
    public class NominalVoltageNormalizer : INominalVoltageNormalizer
    {
        private readonly BasicScaler _scaler;

        public NominalVoltageNormalizer(BasicScaler scaler)
        {
            _scaler = scaler;
        }

        public float GetNormalisedValue(float value, UnitPrefix prefix, RangeDefinitionInfo rangeDef)
        {
            // With EmptyRange nothing is converted or rounded, and the input comes back as given.
            if (rangeDef == RangeDefinitionInfo.EmptyRange)
            {
                return value;
            }
            value = _scaler.ChangePrefix(prefix, value, rangeDef.Prefix);
            // Math.Round on the widened double rounds midpoints to even, so 2.5 at zero places
            // gives 2.
            value = (float)Math.Round(value, rangeDef.DecimalPlaces);
            return value;
        }
    }
}
