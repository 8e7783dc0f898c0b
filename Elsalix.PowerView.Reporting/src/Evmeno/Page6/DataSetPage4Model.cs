/*
 * Groups the daily frequency chart rows with the list of faulty-interval models.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.Evmeno.Page6
{
    public class DataSetPage4Model
    {
        public IEnumerable<ChartDataRow> FrequencyFDaily { get; set; }

        public IEnumerable<Page4FaultyIntervalModel> FaultyInterval { get; set; }

    }
}
