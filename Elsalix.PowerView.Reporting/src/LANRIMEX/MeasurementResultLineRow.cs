/*
 * Presents one row of line-to-line measurement results as string cells kept in ReportRow. Values
 * are set as text or as numbers formatted to two decimals, then read back by key.
 */
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
    public class MeasurementResultLineRow : ReportRow
    {
        public string Measurement
        {
            get { return Get("Measurement"); }
        }

        public string ValueRS
        {
            get { return Get("ValueRS"); }
        }

        public string ValueST
        {
            get { return Get("ValueST"); }
        }

        public string ValueTR
        {
            get { return Get("ValueTR"); }
        }

        public void Set(string what, double value)
        {
            // Uses the current culture, so 400.456 becomes "400.46", or "400,46" where a comma is
            // the separator.
            Set(what, value.ToString("0.00"));
        }

        public void SetString(string what, string value)
        {
            Set(what, value);
        }
    }
}
