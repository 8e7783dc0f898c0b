/*
 * Chart data for scatter plots whose x values come from a numeric FloatAxis rather than a time
 * axis. AddToXAxis records the axis, ApplyTimeAxisFormatting uses its Min and Max to set a numeric
 * x-axis, and PrepareForNewData clears it and the other per-plot lists before the next data set.
 */
using DravoTec.WinForms;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Common;
using System.Collections;
using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// This class contains all methods for drawing data on a chart.
    /// </summary>
    internal class ScatterChartData : ChartData
    {
        /// <summary>
        /// Set by AddToXAxis only when the given axis is a FloatAxis with data; null means no
        /// numeric x-axis is formatted.
        /// </summary>
        private FloatAxis _xAxisSeriesData;

        /// <inheritdoc />
        public override void PrepareForNewData()
        {
            Log.DebugWriteLine(this, "PrepareForNewData()");
            _xAxisSeriesData = null;
            _xAxisActualData = null;
            _customDataList = new List<IDataToDisplay>();
            _channelAxisList = new List<ChannelAxis>();
            _listOfConstantLines = new List<SingleLine>();
            _listOfYAxisRegions = new List<AxisRegionDefinition>();
            _listOfXAxisRegions = new List<AxisRegionDefinition>();
            PrepareForChartUpdating();
        }

        /// <inheritdoc />
        public override void AddToXAxis(IDataToDisplay timeAxis)
        {
            Log.DebugWriteLine(this, "Add to x-axis start");

            IList values = timeAxis.DataToDisplay;

            if (values != null && timeAxis is FloatAxis)
            {
                _xAxisSeriesData = (FloatAxis)timeAxis;
            }
            else
            {
                // Any other axis, or one with no values, leaves no x title; its values are still
                // passed to AddToXDataCollection below.
                XAxisTitle = string.Empty;
            }

            AddToXDataCollection(values);
        }

        protected override void ApplyTimeAxisFormatting(ChartDataSetup setup)
        {
            // Formating of X-axis.
            if (_xAxisSeriesData != null)
            {
                double xMin = _xAxisSeriesData.Min;
                double xMax = _xAxisSeriesData.Max;

                // Numbers are shown with two decimals, for example 3.14159 as 3.14.
                _xAxisChartFormat = AxisFormat.Number;
                _xAxisChartCustomFormat = "0.00";

                // Axis limits are set only when the minimum is a finite number; otherwise the
                // chart keeps its own limits.
                if (DoubleExtension.IsFinite(xMin))
                {
                    Chart.AxisX.Min = xMin;
                    Chart.AxisX.Max = xMax;
                }

                // Maps the data column Field1 to the x values.
                setup.Fields.Add(new FieldMap("Field1", FieldUsage.XValue));
            }
        }

        protected override IChartContextMenu CreateChartContextMenu()
        {
            return new HarmonicAnalysisContextMenu(this);
        }

        public override object GetXAxisData()
        {
            // Null when no FloatAxis was added since the last PrepareForNewData.
            return _xAxisSeriesData?.DataToDisplay;
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public ScatterChartData(IViewSnapshotSource view, DravoTec.WinForms.Chart chart, ChartProperties chartProperties, bool includeContextMenu = true)
            : base(view, chart, chartProperties, includeContextMenu)
        {
        }
    }
}
