/*
 * Table row whose read-only properties each return the stored string under a key of the same name
 * through Get. Callers fill it with Set, which formats a double to two decimals, or with
 * SetString, which stores text as is; both forward to Set(string, string). A getter's result
 * therefore depends on which keys were written before it is read.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.Korean.KoreanV2
{
    public class MainTableRow : ReportRow
    {
        readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public string MaxPow
        {
            get { return Get("MaxPow"); }
        }

        public string PF
        {
            get { return Get("PF"); }
        }

        public string ThdU1
        {
            get { return Get("ThdU1"); }
        }

        public string ThdU2
        {
            get { return Get("ThdU2"); }
        }

        public string ThdU3
        {
            get { return Get("ThdU3"); }
        }

        public string I1
        {
            get { return Get("I1"); }
        }

        public string I2
        {
            get { return Get("I2"); }
        }

        public string I3
        {
            get { return Get("I3"); }
        }

        public string U1
        {
            get { return Get("U1"); }
        }

        public string U2
        {
            get { return Get("U2"); }
        }

        public string U3
        {
            get { return Get("U3"); }
        }

        public string CurrUnbal
        {
            get { return Get("CurrUnbal"); }
        }

        public string ThdI1
        {
            get { return Get("ThdI1"); }
        }

        public string ThdI2
        {
            get { return Get("ThdI2"); }
        }

        public string ThdI3
        {
            get { return Get("ThdI3"); }
        }

        public string Result
        {
            get { return Get("Result"); }
        }

        /// <summary>
        /// Formats with "0.00" in the current culture, so 230.456 becomes "230.46", or "230,46"
        /// where the culture uses a comma as decimal separator.
        /// </summary>
        public void Set(string what, double value)
        {
            Set(what, value.ToString("0.00"));
        }

        /// <summary>
        /// Stores text unchanged, for values such as results that are not numbers.
        /// </summary>
        public void SetString(string what, string value)
        {
            Set(what, value);
        }
    }
}
