/*
 * Converts values between unit prefixes by multiplying with the current prefix ratio over the
 * target ratio, either in place on a ScalarValue or on a bare float.
 */
namespace Elsalix.PowerView.PQ
{
    public class BasicScaler : IUnitScaler
    {
        public void InitPrefixFromValue(ScalarValue scalar)
        {
            switch (scalar.UnitInfo.Unit)
            {
                // Unknown, unitless and percent values return early and keep their prefix.
                case Unit.Unknown:
                case Unit.None:
                case Unit.Percent:
                    return;
            }
            
            var ui = new UnitPrefixInfo(scalar.Value, 2.0, true);
            ChangePrefix(scalar, ui.UnitPrefix);                    
        }
        
        public void ChangePrefix(ScalarValue scalarValue, UnitPrefix toPrefix)
        {
            // The old ratio is read before the prefix is switched, so the factor spans old to new;
            // ratios of 1000 and 1 multiply the value by 1000.
            var currRatio = PQConversion.GetRatioFromUnitPrefix(scalarValue.UnitInfo.UnitPrefix);
            var toRatio = PQConversion.GetRatioFromUnitPrefix(toPrefix);
            scalarValue.ChangePrefix(toPrefix);
            scalarValue.Rescale(currRatio / toRatio);
        }
        
        public float ChangePrefix(UnitPrefix currentPrefix, float value, UnitPrefix toPrefix)
        {
            var currRatio = PQConversion.GetRatioFromUnitPrefix(currentPrefix);
            var toRatio = PQConversion.GetRatioFromUnitPrefix(toPrefix);
            return value * (float)(currRatio / toRatio);
        }
    }
}
