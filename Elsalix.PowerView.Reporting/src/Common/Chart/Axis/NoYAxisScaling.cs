using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Common.Chart.Axis;

/// <summary>
/// Empty implementation for cases where we want to inherit from base type
/// </summary>
internal class NoYAxisScaling : IYAxisScaling
{
    #region Methods

    public void SetAdditionalChartProperties(ReportChart chart, IEnumerable<IPQMeasurement> measurements, IEnumerable<IConstantLine> constantLines)
    {
    }
    #endregion
}
