/*
 * Base for report chart wrappers. It holds the Stimulsoft chart and an enabled flag, both visible
 * only to derived classes in this assembly. Derived classes supply the SetChartData overloads that
 * add series. ClearChart removes every series, and SetLegendColumns sizes the legend from the
 * number of measurements.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Elsalix.PowerView.PQ;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using StiChart = Stimulsoft.Report.Chart.StiChart;

namespace Elsalix.PowerView.Reporting.Common.Chart;

internal abstract class ReportChartBase
{
    #region Fields

    private protected readonly StiChart _chart;

    private protected readonly bool _enabled;

    #endregion

    protected ReportChartBase(StiChart chart, bool enabled = true)
    {
        _chart = chart;
        _enabled = enabled;
    }

    #region Methods

    public void ClearChart()
    {
        _chart.Series.Clear();
    }

    public abstract void SetChartData(string dataSourceName, string seriesName, ICollection data);

    public abstract void SetChartData(string dataSourceName, string seriesName, ICollection data, Color color);

    /// <summary>
    /// Uses integer division by 3. For example, 7 measurements give 2 legend columns, and fewer
    /// than 3 give 0.
    /// </summary>
    public void SetLegendColumns(IEnumerable<IPQMeasurement> measurements) => _chart.Legend.Columns = measurements.Count() / 3;

    #endregion
}
