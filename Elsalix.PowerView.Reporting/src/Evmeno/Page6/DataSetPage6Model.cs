/*
 * Data holder for report page 6, pairing a sequence of chart rows with that page's faulty interval
 * models.
 */
using Elsalix.PowerView.Reporting.Common.Rows;
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.Evmeno.Page6
{
    public class DataSetPage6Model
    {
        public IEnumerable<ChartDataRow> FrequencyFDaily { get; set; }
        public IEnumerable<Page6FaultyIntervalsModel> FaultyInterval { get; set; }
    }
}
