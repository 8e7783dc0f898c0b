/*
 * Holds one page's computed figures for report binding. Status and the two currency strings are
 * derived on read from the stored counts and amounts.
 */
using System.Collections.Generic;
using System.Globalization;
using Elsalix.PowerView.Reporting.Common.Rows;
using Elsalix.PowerView.Reporting.Evmeno.Resources;

namespace Elsalix.PowerView.Reporting.Evmeno.Page5
{
    public class Page5Model
    {
        #region -- Properties ---------------------------------------------------------
        public int SessionNumber { get; set; }
        public float UnitCompensation { get; set; }

        public string Measured { get; set; }

        public string PercentOfInterval { get; set; }

        public int NumberOfFaults { get; set; }

        public bool Status
        {
            // The page passes only when no out-of-limit deltas were counted.
            get { return NumberOfFaults == 0; }
        }

        public float PMax { get; set; }

        public string UnitCompensationString
        {
            // Formats with the current culture, unlike the controller's percentage strings, which
            // use invariant formatting. For example, 0.5 appears as "0.50" or "0,50" followed by
            // the dollar and kWh resource texts.
            get { return UnitCompensation.ToString("n2", CultureInfo.CurrentCulture) + " " + OSResource.US_dollar + " / " + OSResource.kWh; }
        }

        public float CompUsd { get; set; }

        public string CompUsdString
        {
            get { return CompUsd.ToString("n2", CultureInfo.CurrentCulture) + " " + OSResource.US_dollar; }
        }

        public float Bm { get; set; }
        public string MaxNegPosDifference { get; set; }

        public IEnumerable<ChartDataRow> Frequency1 { get; set; }

        #endregion

    }
}
