/*
 * Presents one row of minimum, maximum and average results, with the times of the extremes, as
 * string cells kept in ReportRow. Numbers are formatted to two decimals.
 */
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
    public class MinMaxResultRow : ReportRow
    {
        public string Measurement
        {
            get { return Get("Measurement"); }
        }

        public string ValueMin
        {
            get { return Get("ValueMin"); }
        }

        public string ValueMax
        {
            get { return Get("ValueMax"); }
        }

        public string ValueAvg
        {
            get { return Get("ValueAvg"); }
        }

        public string TimeMin
        {
            get { return Get("TimeMin"); }
        }

        public string TimeMax
        {
            get { return Get("TimeMax"); }
        }


        public void Set(string what, double value)
        {
            // Uses the current culture, so 49.987 becomes "49.99", or "49,99" in comma cultures.
            Set(what, value.ToString("0.00"));
        }

        public void SetString(string what, string value)
        {
            // Time cells are expected to be written through this method as preformatted text.
            Set(what, value);
        }
    }
}
