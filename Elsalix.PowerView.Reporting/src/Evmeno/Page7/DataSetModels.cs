/*
 * Holds the data for a report page: a list of fault rows and three flicker chart series. Each
 * fault row keeps its raw numbers and also exposes them as text with two decimals in the current
 * culture. The energy text is followed by its unit.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Rows;
using Elsalix.PowerView.Reporting.Evmeno.Page3;
using Elsalix.PowerView.Reporting.Evmeno.Page5;
using System.Collections.Generic;
using System.Globalization;

namespace Elsalix.PowerView.Reporting.Evmeno.Page7
{
    public class DataSetPage7Model
    {
        public IEnumerable<Page7FaultyIntervalsModel> FaultyInterval { get; set; }
        public IEnumerable<ChartDataRow> FlickerPhase1 { get; set; }
        public IEnumerable<ChartDataRow> FlickerPhase2 { get; set; }
        public IEnumerable<ChartDataRow> FlickerPhase3 { get; set; }
    }

    public class Page7FaultyIntervalsModel
    {
        public int r { get; set; }
        public System.DateTime Time { get; set; }
        public float Pst { get; set; }
        public float Cr { get; set; }
        public float ConsumedEnergy { get; set; }
        public string EpUnit { get; set; }
        public string EpString {
            get
            {
                // For example, 1234.5 with unit kWh gives "1,234.50 kWh" in an English culture,
                // and "1.234,50 kWh" in a German one.
                return $"{ConsumedEnergy.ToString("n2", CultureInfo.CurrentCulture)} {EpUnit}";
            }
        }
        public string PstString
        {
            get
            {
                return $"{Pst.ToString("n2", CultureInfo.CurrentCulture)}";
            }
        }

        public string CrString
        {
            get
            {
                return $"{Cr.ToString("n2", CultureInfo.CurrentCulture)}";
            }
        }

    }
}
