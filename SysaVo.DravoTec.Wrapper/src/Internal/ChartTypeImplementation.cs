/*
 * Maps single ChartType flags onto the underlying chart's view, series, toolbar, legend and data
 * grid settings. EnumConverter calls GetValue or SetValue here for enum fields that carry an
 * attribute other than EnumValueAttribute. Each case either copies isFlagOn into one chart
 * property or reads that property back into isFlagOn, and then returns; most are direct bool
 * pairs. HideSeries spans every series, and several values share one property.
 */
using System;
using SysaVo.DravoTec.Wrapper.Internal;
using DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper.Internal
{
    internal class ChartTypeImplementation : EnumImplementation
    {
        /// <summary>
        /// isSet picks the direction; on a read, isFlagOn arrives false from
        /// EnumImplementation.GetValue and the matching case overwrites it.
        /// </summary>
        protected override void SetOrGetValue(int value, ChartCore chart, ref bool isFlagOn, bool isSet)
        {
            ChartType enumValue = (ChartType)value;
            switch (enumValue)
            {
                #region ChartType.Show3D
                case ChartType.Show3D:
                    if (isSet)
                        chart.DravoTec7Object.View3D.Enabled = isFlagOn;
                    else
                        isFlagOn = chart.DravoTec7Object.View3D.Enabled;
                    return;
                #endregion
                #region ChartType.Horz
                // Horz switches the orientation of all series together.
                case ChartType.Horz:
                    if (isSet)
                        chart.DravoTec7Object.AllSeries.Horizontal = isFlagOn;
                    else
                        isFlagOn = chart.DravoTec7Object.AllSeries.Horizontal;
                    return;
                #endregion
                #region ChartType.Tool
                case ChartType.Tool:
                    if (isSet)
                        chart.DravoTec7Object.ToolBar.Visible = isFlagOn;
                    else
                        isFlagOn = chart.DravoTec7Object.ToolBar.Visible;
                    return;
                #endregion
                #region ChartType.Legend, ChartType.UserLegend
                // Legend, UserLegend and the SerLegend case further down all use
                // LegendBox.Visible, so a read gives the same answer for all three and each write
                // replaces the one before.
                case ChartType.Legend: case ChartType.UserLegend:
                    if (isSet)
                        chart.DravoTec7Object.LegendBox.Visible = isFlagOn;
                    else
                        isFlagOn = chart.DravoTec7Object.LegendBox.Visible;
                    return;
                #endregion
                #region ChartType.HideSeries
                case ChartType.HideSeries:
                    if (isSet)
                    {
                        // Setting the flag hides every series, and clearing it shows every series.
                        foreach (global::DravoTec.WinForms.SeriesAttributes series in chart.Series)
                            series.Visible = !isFlagOn;
                    }
                    else
                    {
                        // The read is true only when no series is visible, which includes a chart
                        // with no series at all. For example, visibilities false, true, false stop
                        // at the second series and report false.
                        isFlagOn = true; // assume that all series are not visible
                        foreach (global::DravoTec.WinForms.SeriesAttributes series in chart.Series)
                            if (series.Visible)
                            {
                                isFlagOn = false;
                                break;
                            }
                    }
                    return;
                #endregion
                #region ChartType.ColorLine, ChartType.InternalBorder
                // Both values are accepted without touching the chart, and a read through GetValue
                // reports false.
                case ChartType.ColorLine: case ChartType.InternalBorder:
                    return;
                #endregion
                #region ChartType.EachBar
                case ChartType.EachBar:
                    // EachBar turns the multiple-colors setting of all series on or off.
                    if (isSet)
                        chart.DravoTec7Object.AllSeries.MultipleColors = isFlagOn;
                    else
                        isFlagOn = chart.DravoTec7Object.AllSeries.MultipleColors;
                    return;
                #endregion
                #region ChartType.Cluster
                case ChartType.Cluster:
                    if (isSet)
                        chart.DravoTec7Object.View3D.Cluster = isFlagOn;
                    else
                        isFlagOn = chart.DravoTec7Object.View3D.Cluster;
                    return;
                #endregion
                #region ChartType.Editor
                case ChartType.Editor:
                    // Editor shows or hides the data grid, independent of the ReadOnly state that
                    // ChartStyle.Editable controls.
                    if (isSet)
                        chart.DravoTec7Object.DataGrid.Visible = isFlagOn;
                    else
                        isFlagOn = chart.DravoTec7Object.DataGrid.Visible;
                    return;
                #endregion
                #region ChartType.ShowValues
                case ChartType.ShowValues:
                    // ShowValues toggles the point labels of all series.
                    if (isSet)
                        chart.DravoTec7Object.AllSeries.PointLabels.Visible = isFlagOn;
                    else
                        isFlagOn = chart.DravoTec7Object.AllSeries.PointLabels.Visible;
                    return;
                #endregion
                #region ChartType.Menu
                case ChartType.Menu:
                    if (isSet)
                        chart.DravoTec7Object.MenuBar.Visible = isFlagOn;
                    else
                        isFlagOn = chart.DravoTec7Object.MenuBar.Visible;
                    return;
                #endregion
                #region ChartType.NoBorders
                case ChartType.NoBorders:
                    if (isSet)
                        chart.DravoTec7Object.AllSeries.Border.Visible = isFlagOn;
                    else
                        isFlagOn = chart.DravoTec7Object.AllSeries.Border.Visible;
                    return;
                #endregion
                #region	SerLegend
                case ChartType.SerLegend:
                    if (isSet)
                        chart.DravoTec7Object.LegendBox.Visible = isFlagOn;
                    else
                        isFlagOn = chart.DravoTec7Object.LegendBox.Visible;
                    return;
                #endregion
            }
            // Any ChartType value lacking a case above ends here, so reading or writing it through
            // EnumConverter fails.
            throw new NotImplementedException();
        }
    }
}
