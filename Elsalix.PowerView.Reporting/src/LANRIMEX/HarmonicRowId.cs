/*
 * Report row holding a phase identifier and a description, where numbers are stored with two
 * decimals (phase 1 becomes "1.00") and strings are stored unchanged.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.LANRIMEX;

public class HarmonicRowId : ReportRow
{
    public string Id
    {
        get { return Get("Id"); }
    }

    public string Description
    {
        get { return Get("Description"); }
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
