/*
 * Carries two sequences for one report page, faulty-interval models and chart rows, both settable
 * and null until assigned.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Reporting.Common.Rows;

namespace Elsalix.PowerView.Reporting.Evmeno.Page4
{
    public class DataSetPage4Model
    {
        #region -- Properties ---------------------------------------------------------
        public IEnumerable<Page4FaultyIntervalsModel> FaultyInterval { get; set; }

        public IEnumerable<ChartDataRow> Frequency15 { get; set; }


        #endregion
    }
}
