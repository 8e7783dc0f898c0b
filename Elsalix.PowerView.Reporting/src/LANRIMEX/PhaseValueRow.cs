/*
 * Phase diagram row holding label, magnitude and angle text, filled with plain strings, numbers
 * fixed to two decimals, or numbers formatted with a unit.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.LANRIMEX;

public class PhaseValueRow : ReportRow
{
    public string Measurement
    {
        get { return Get("Measurement"); }
    }

    public string Value
    {
        get { return Get("Value"); }
    }

    public string Angle
    {
        get { return Get("Angle"); }
    }

    /// <summary>
    /// Unit formatting is left to Localization.GetValueWithUnit, unlike Set, which applies only the
    /// "0.00" pattern with no unit.
    /// </summary>
    public void SetWithUnit(string what, double value, UnitInfo unitInfo)
    {
        Set(what, Localization.GetValueWithUnit(value, unitInfo));
    }

    public void Set(string what, double value)
    {
        Set(what, value.ToString("0.00"));
    }

    public void SetString(string what, string value)
    {
        Set(what, value);
    }
}
