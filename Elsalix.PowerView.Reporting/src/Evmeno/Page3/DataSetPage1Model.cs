/*
 * Holds the data set for one report page: a sequence of faulty interval models and three chart
 * series, one per voltage phase.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.Evmeno.Page3
{
  public class DataSetPage1Model
  {
    public IEnumerable<Page1FaultyIntervalModel> FaultyIntervalModels { get; set; }

    public IEnumerable<ChartDataRow> VoltPhase1 { get; set; }
    public IEnumerable<ChartDataRow> VoltPhase2 { get; set; }
    public IEnumerable<ChartDataRow> VoltPhase3 { get; set; }
  }
}
