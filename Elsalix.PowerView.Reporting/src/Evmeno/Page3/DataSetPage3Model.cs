/*
 * Holds the data for one report page: the faulty-interval rows and a chart series for each of the
 * three voltage phases.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Reporting.Common.Rows;

namespace Elsalix.PowerView.Reporting.Evmeno.Page3
{
    public class DataSetPage3Model
    {
        public IEnumerable<Page3FaultyIntervalsModel> FaultyIntervalModels { get; set; }

        public IEnumerable<ChartDataRow> VoltPhase1 { get; set; }

        public IEnumerable<ChartDataRow> VoltPhase2 { get; set; }

        public IEnumerable<ChartDataRow> VoltPhase3 { get; set; }
    }
}
