/*
 * A row of the energy demand table, with text columns stored by key in the base row. Unlike
 * AvgPowerDemandRow, its unit setter keeps no raw value and formats the unit from the whole
 * UnitInfo.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.EnergyDemand.ReportRows
{
    public class EnergyDemandRow : ReportRow
    {
        public string QNameLong => Get("QNameLong");
        public string QNameShort => Get("QNameShort");
        public string QValue => Get("QValue");
        public string QValueAvg => Get("QValueAvg");

        /// <summary>
        /// Two decimals in the current culture; for example, 12.345 becomes "12.35" where the
        /// decimal separator is a point.
        /// </summary>
        public void Set(string what, double value)
        {
            Set(what, value.ToString("0.00"));
        }

        public void SetString(string what, string value)
        {
            Set(what, value);
        }

        public void SetValueWithUnit(string what, double value, UnitInfo uInfo)
        {
            Set(what, value.ToString("0.00") + " " + Localization.GetUnit(uInfo));
        }
    }
}
