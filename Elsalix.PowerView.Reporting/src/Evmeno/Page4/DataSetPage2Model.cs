/*
 * Data sets for one report page: rows for faulty intervals and frequency chart rows.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.Evmeno.Page4
{
    public class DataSetPage2Model
    {
        public IEnumerable<Page2FaultyIntervalModel> FaultyInterval { get; set; }

        public IEnumerable<ChartDataRow> Frequency15 { get; set; }
    }
}
