/*
 * Describes one faulty interval for page 8 and turns its float readings into report text, with
 * each read-only string recomputed from the stored value on every get.
 */
namespace Elsalix.PowerView.Reporting.Evmeno.Page8
{
    using System;
    using System.Globalization;

    public class Page8FaultyIntervalsModel
    {
        public int s { get; set; }
        public DateTime FaultyTime { get; set; }
        public float DPAs { get; set; }
        public float Ds { get; set; }
        public float ConsumedEnergy { get; set; }
        public string EpUnit { get; set; }
        /// <summary>
        /// Uses the "n2" format of the current culture, so 1234.5 with EpUnit "kWh" becomes
        /// "1,234.50 kWh" under an en-US culture; an empty EpUnit still leaves a trailing space.
        /// </summary>
        public string ConsumedEnergyString
        {
            get
            {
                // The value shown in the report should always match the value displayed in table
                return ConsumedEnergy.ToString("n2", CultureInfo.CurrentCulture) + " " + EpUnit;
            }
        }
        public string DpasString
        {
            get
            {
                // The value shown in the report should always match the value displayed in table
                return DPAs.ToString("n2", CultureInfo.CurrentCulture);
            }
        }
        public string DsString
        {
            get
            {
                // The value shown in the report should always match the value displayed in table
                return Ds.ToString("n2", CultureInfo.CurrentCulture);
            }
        }
    }
}
