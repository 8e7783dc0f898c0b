/*
 * Holds one faulty-interval row. The string properties format the numbers with two decimals in the
 * current culture.
 */
using System;
using System.Globalization;

namespace Elsalix.PowerView.Reporting.Evmeno.Page7
{
    public class Page7FaultyIntervalModel
    {
        public int r { get; set; }

        public DateTime Time { get; set; }

        public float Pst { get; set; }

        public float Cr { get; set; }

        public float ConsumedEnergy { get; set; }

        public string EpUnit { get; set; }

        /// <summary>
        /// EpUnit is appended after a space, e.g. 1234.5 with "kWh" gives "1,234.50 kWh" under
        /// en-US.
        /// </summary>
        public string EpString { get { return ConsumedEnergy.ToString("n2", CultureInfo.CurrentCulture) + " " + EpUnit; } }

        public string PstString { get { return Pst.ToString("n2", CultureInfo.CurrentCulture); } }

        public string CrString { get { return Cr.ToString("n2", CultureInfo.CurrentCulture); } }
    }
}
