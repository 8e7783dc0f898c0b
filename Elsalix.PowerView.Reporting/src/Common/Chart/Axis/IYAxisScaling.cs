/*
 * Declares a step that adjusts a chart's properties from its plotted measurements and constant
 * lines; VoltagePage hands an implementation to ChartPlotter.
 */
#region

using System.Collections.Generic;
using Elsalix.PowerView.PQ;

#endregion

namespace Elsalix.PowerView.Reporting.Common.Chart.Axis
{
    internal interface IYAxisScaling
        {
            void SetAdditionalChartProperties(
                ReportChart chart,
                IEnumerable<IPQMeasurement> measurements,
                IEnumerable<IConstantLine> constantLines
            );
        }
}
