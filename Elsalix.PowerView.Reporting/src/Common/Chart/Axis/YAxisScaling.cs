/*
 * Fits the Y axis around the data. It takes the lowest and highest values over every measurement
 * array and every constant line, then pads the range by 5% of its span on each side before passing
 * it to ReportChart.ScaleYAxis.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Common.Chart.Axis;

internal class YAxisScaling : IYAxisScaling
{
    #region Methods

    public void SetAdditionalChartProperties(ReportChart chart, IEnumerable<IPQMeasurement> measurements, IEnumerable<IConstantLine> constantLines)
    {
        double max = -float.MaxValue;
        double min = float.MaxValue;

        foreach (float[] f in measurements.Select(x => x.AsArray))
        {
            if (min > f.MinFinite())
            { 
                min = f.MinFinite();
            }
            if (max < f.MaxFinite())
            {
                max = f.MaxFinite();
            }
        }

        // Every constant line must be a ValueLine, because the cast throws for any other
        // IConstantLine.
        foreach (double f in constantLines.Select(x => ((ValueLine)x).Value))
        {
            if(min > f)
            {
                min = f;
            }
            if(max < f)
            {
                max = f;
            }
        }

        // The padding is one twentieth of the span. For example, min 10 and max 30 give an offset
        // of 1, so the axis runs from 9 to 31.
        double offset = (max - min) / 20;
        chart.ScaleYAxis(new Range<double>( min - offset, max + offset));
    }

    #endregion
}
