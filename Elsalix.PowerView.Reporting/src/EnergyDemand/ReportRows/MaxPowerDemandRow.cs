/*
 * A row of the maximum power demand table. Its text columns are read by key, and the setters turn
 * numbers into text before storing them.
 */
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.EnergyDemand.ReportRows
{
    public class MaxPowerDemandRow : ReportRow
    {
        public string Index => Get("Index");
        public string TimeStart => Get("TimeStart");
        public string TimeStop => Get("TimeStop");
        public string TotPower => Get("TotPower");
        public string PosSeqPow => Get("PosSeqPow");

        public void Set(string what, double value)
        {
            Set(what, value.ToString("0.00"));
        }

        /// <summary>
        /// Integers, such as the row index, are stored without decimals.
        /// </summary>
        public void Set(string what, int value)
        {
            Set(what, value.ToString());
        }

        public void SetString(string what, string value)
        {
            Set(what, value);
        }
    }
}
