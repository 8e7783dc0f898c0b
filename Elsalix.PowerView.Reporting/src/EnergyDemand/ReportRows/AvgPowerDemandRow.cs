/*
 * A row of the average power demand table. The text columns are stored and read through the base
 * row by key, next to the quantity type and the raw average value.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.EnergyDemand.ReportRows
{
    public class AvgPowerDemandRow : ReportRow
    {
        public string QNameLong => Get("QNameLong");
        public string QNameShort => Get("QNameShort");
        public string QValue => Get("QValue");
        public string QColor => Get("QColor");
        public QuantityType QType { get; set; }
        public double Value { get; set; } //raw value: calculated average power demand

        public void Set(string what, double value)
        {
            // Formats with two decimals in the current culture, then stores the result through the
            // string overload.
            Set(what, value.ToString("0.00"));
        }

        public void SetString(string what, string value)
        {
            Set(what, value);
        }

        /// <summary>
        /// This is the only setter that also updates Value, keeping the numeric average beside its
        /// formatted text.
        /// </summary>
        public void SetValueWithUnit(string what, double value, UnitInfo uInfo)
        {
            this.Set(what, value.ToString("0.00") + " " + Localization.GetUnit(uInfo.Unit, uInfo.UnitPrefix));
            Value = value;
        }

        public AvgPowerDemandRow(QuantityType qType) : base()
        {
            QType = qType;
        }
    }
}
