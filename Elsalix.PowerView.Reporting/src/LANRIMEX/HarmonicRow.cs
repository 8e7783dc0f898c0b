/*
 * Presents one harmonics table row as named string cells kept in the base ReportRow. The cells are
 * read by key and written either as raw text or as numbers formatted to two decimals.
 */
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
    public class HarmonicRow : ReportRow
    {
        public string Id
        {
            get { return Get("Id"); }
        }

        public string Harmonic
        {
            get { return Get("Harmonic"); }
        }

        public string VoltageHarmonic
        {
            get { return Get("VoltageHarmonic"); }
        }

        public string CurrentHarmonic
        {
            get { return Get("CurrentHarmonic"); }
        }

        public void Set(string what, double value)
        {
            // Formats with the current culture, so 3.14159 becomes "3.14", or "3,14" where a comma
            // is the decimal separator.
            Set(what, value.ToString("0.00"));
        }

        public void SetString(string what, string value)
        {
            Set(what, value);
        }
    }
}
