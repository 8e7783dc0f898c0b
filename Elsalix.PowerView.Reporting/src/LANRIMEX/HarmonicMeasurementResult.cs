/*
 * Exposes one harmonic result row as read-only text properties (measurement, maximum, THD, odd
 * harmonics and THD limit) read by key from the ReportRow store. Its two setters write numbers
 * rounded to two decimals or strings unchanged.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.LANRIMEX;

public class HarmonicMeasurementResult : ReportRow
{
    public string Measurement
    {
        get { return Get("Measurement"); }
    }

    public string Max
    {
        get { return Get("Max"); }
    }

    public string Thd
    {
        get { return Get("Thd"); }
    }

    public string H3
    {
        get { return Get("H3"); }
    }

    public string H5
    {
        get { return Get("H5"); }
    }

    public string H7
    {
        get { return Get("H7"); }
    }

    public string H9
    {
        get { return Get("H9"); }
    }

    public string H11
    {
        get { return Get("H11"); }
    }

    public string H13
    {
        get { return Get("H13"); }
    }

    public string ThdLimit
    {
        get { return Get("ThdLimit"); }
    }

    /// <summary>
    /// ToString("0.00") uses the current culture, so 3.14159 becomes "3.14", or "3,14" where the
    /// comma is the decimal separator.
    /// </summary>
    public void Set(string what, double value)
    {
        Set(what, value.ToString("0.00"));
    }

    public void SetString(string what, string value)
    {
        Set(what, value);
    }
}
