/*
 * Plain data holders for the page. Page1FaultyIntervalModel is one faulty 15-minute row filled by
 * Page1Controller, and Page1Model carries the page's strings, status, chart series and
 * compensation total. The string properties format numbers with two decimals in the current
 * culture and append units for display.
 */
namespace Elsalix.PowerView.Reporting.Evmeno.Page3 {
    using System.Collections.Generic;
    using System.Globalization;
    using Elsalix.PowerView.Reporting.Evmeno.Resources;

    public class Page1FaultyIntervalModel {
        /// <summary>
        /// A 1-based position in time order, assigned by the controller's deferred query.
        /// </summary>
        public int P { get; set; }

        public System.DateTime Time { get; set; }

        public float VpDiff { get; set; }

        public float Ap { get; set; }
        public float Ep { get; set; }

        public string EpUnit { get; set; }

        public string VpDiffString {
            get { return VpDiff.ToString("n2", CultureInfo.CurrentCulture); }
        }

        public string EpString {
            get { return Ep.ToString("n2", CultureInfo.CurrentCulture) + " " + EpUnit; }
        }
    }

    public class Page1Model {
        public string MaxNegPosDifference { get; set; }

        public string PercentOfInterval { get; set; }

        public string Measured { get; set; }

        public bool Status { get; set; }

        public int SessionNumber { get; set; }

        public string UnitCompensation { get; set; }

        public IEnumerable<Page1FaultyIntervalModel> FaultyIntervalModels { get; set; }

        public IEnumerable<ChartDataRow> VoltPhase1 { get; set; }
        public IEnumerable<ChartDataRow> VoltPhase2 { get; set; }
        public IEnumerable<ChartDataRow> VoltPhase3 { get; set; }

        public float CompUsd { get; set; }

        public string CompUsdString {
            // In en-US, a CompUsd of 1234.5 shows as "1,234.50" followed by the dollar resource.
            get { return CompUsd.ToString("n2", CultureInfo.CurrentCulture) + " " + OSResource.US_dollar; }
        }
    }
}
