/*
 * Holds the data sets bound to page 8: requirement rows, faulty interval rows and three
 * ChartDataRow series, all filled by the caller.
 */
namespace Elsalix.PowerView.Reporting.Evmeno.Page8
{
    using System.Collections.Generic;
    using Common.Rows;

    public class DataSetPage8Model
    {
        public IEnumerable<Page8RequirementsModel> Requirements { get; set; }
        public IEnumerable<Page8FaultyIntervalsModel> Faults { get; set; }
        public IEnumerable<ChartDataRow> Thd1 { get; set; }
        public IEnumerable<ChartDataRow> Thd2 { get; set; }
        public IEnumerable<ChartDataRow> Thd3 { get; set; }
    }
}
