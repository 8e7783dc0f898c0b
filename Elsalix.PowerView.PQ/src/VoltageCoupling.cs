/*
 * Classifies a voltage value into low, medium or high. Both limits are inclusive: 1000 is low,
 * 1000.5 is medium, 36000 is still medium, and anything above 36000 is high.
 */
namespace Elsalix.PowerView.PQ
{
    public class VoltageCoupling : IVoltageCoupling
    {
        /// <summary>
        /// Gets the type of voltage based on the given voltage value
        /// </summary>
        /// <param name="value">Voltage value</param>
        public EN50160DefaultCriteriaProvider.VoltageType GetVoltageType(double value)
        {
            if (value <= GetVoltageUpperLimit(EN50160DefaultCriteriaProvider.VoltageType.VoltageLow))
                return EN50160DefaultCriteriaProvider.VoltageType.VoltageLow;

            if (value <= GetVoltageUpperLimit(EN50160DefaultCriteriaProvider.VoltageType.VoltageMedium))
                return EN50160DefaultCriteriaProvider.VoltageType.VoltageMedium;

            return EN50160DefaultCriteriaProvider.VoltageType.VoltageHigh;
        }

        /// <summary>
        /// The VoltageHigh and default branches return double.MaxValue. GetVoltageType never looks
        /// up that limit, because every value above the medium limit already falls through to
        /// VoltageHigh.
        /// </summary>
        private static double GetVoltageUpperLimit(EN50160DefaultCriteriaProvider.VoltageType type)
        {
            switch (type)
            {
                case EN50160DefaultCriteriaProvider.VoltageType.VoltageLow:
                    return 1000;
                case EN50160DefaultCriteriaProvider.VoltageType.VoltageMedium:
                    return 36000;
                case EN50160DefaultCriteriaProvider.VoltageType.VoltageHigh:
                default:
                    return double.MaxValue;
            }
        }
    }
}
