/*
 * Holds the frequency chart rows for a report page as one settable sequence of ChartDataRow
 * values, with no logic of its own.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Evmeno.Resources;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using TimePeriod = Itenso.TimePeriod;

namespace Elsalix.PowerView.Reporting.Evmeno.Page5
{
    public class DataSetPage3Model
    {
        public IEnumerable<ChartDataRow> Frequency1 { get; set; }
    }
}
