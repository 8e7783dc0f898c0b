/*
 * Holds one faulty row. The string properties format the floats with two decimals in the current
 * culture.
 */
using System;
using System.Globalization;

namespace Elsalix.PowerView.Reporting.Evmeno.Page8
{
    public class Page8FaultyModel
    {
        public int s { get; set; }

        public DateTime FaultyTime { get; set; }

        public float DPAs { get; set; }

        public float Ds { get; set; }

        public float ConsumedEnergy { get; set; }

        public string EpUnit { get; set; }

        /// <summary>
        /// EpUnit is appended after a space, e.g. 12.3 with "kWh" gives "12.30 kWh" under en-US.
        /// </summary>
        public string ConsumedEnergyString { get { return ConsumedEnergy.ToString("n2", CultureInfo.CurrentCulture) + " " + EpUnit; } }

        public string DpasString { get { return DPAs.ToString("n2", CultureInfo.CurrentCulture); } }

        public string DsString { get { return Ds.ToString("n2", CultureInfo.CurrentCulture); } }
    }
}
