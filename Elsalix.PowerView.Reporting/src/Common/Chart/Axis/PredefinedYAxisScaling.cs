using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Common.Chart.Axis;

/// <summary>
/// Predefined y axis comes with predefined values, often the lower limit of the interval is not 0.
/// </summary>
internal class PredefinedYAxisScaling : IYAxisScaling
{
    #region Fields

    private readonly Range<double> _range;

    #endregion

    #region Constructor

    public PredefinedYAxisScaling(Range<double> range)
    {
        _range = range;
    }

    #endregion

    #region Methods

    public void SetAdditionalChartProperties(ReportChart chart, IEnumerable<IPQMeasurement> measurements, IEnumerable<IConstantLine> constantLines) 
        => chart.ScaleYAxis(_range);
    #endregion
}
