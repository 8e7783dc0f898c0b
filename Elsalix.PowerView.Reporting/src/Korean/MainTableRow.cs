/*
 * Report row for the Korean main table that exposes its named cells as strings read by key from
 * the ReportRow base.
 */
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.Korean
{
    public class MainTableRow : ReportRow
    {
        public string MaxPow => Get("MaxPow");

        public string PF => Get("PF");

        public string ThdU1 => Get("ThdU1");
        public string ThdU2 => Get("ThdU2");
        public string ThdU3 => Get("ThdU3");
        public string I1 => Get("I1");
        public string I2 => Get("I2");
        public string I3 => Get("I3");
        public string U1 => Get("U1");
        public string U2 => Get("U2");
        public string U3 => Get("U3");

        public string CurrUnbal => Get("CurrUnbal");

        public string ThdI1 => Get("ThdI1");
        public string ThdI2 => Get("ThdI2");
        public string ThdI3 => Get("ThdI3");
        
        public string Result => Get("Result");

        /// <summary>
        /// Stores a number formatted with exactly two decimals, e.g. 3.14159 becomes "3.14"; no
        /// culture is passed, so the decimal separator follows the current culture.
        /// </summary>
        public void Set(string what, double value)
        {
            // With a string argument this resolves to the base string overload, not back to this
            // method.
            this.Set(what, value.ToString("0.00"));
        }

        /// <summary>
        /// Stores the text unformatted, for cells that need no numeric formatting.
        /// </summary>
        public void SetString(string what, string value)
        {
            this.Set(what, value);
        }
    }
}
