/*
 * Connects a DravoTec chart to the ViewOptions settings in both directions. UpdateProperties
 * copies the legend, data grid and marker flags from the options into the chart. A command from
 * the chart's own UI queues RetrievePropertiesFromChart on the GUI thread queue, which copies the
 * data grid and marker state back into the current settings. While that copy runs,
 * _suspendUpdateProperties and Display.SuspendDataChanged are raised, so UpdateProperties returns
 * at once if it is called in the meantime. AddLines replaces the custom grid lines on both axes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.WinForms;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer
{
  internal class ChartProperties
  {
    internal readonly Chart _chart;

    /// <summary>
    /// True only while RetrievePropertiesFromChart writes settings; UpdateProperties returns early
    /// while it is set.
    /// </summary>
    internal bool _suspendUpdateProperties;

    public ChartProperties(Chart chart)
    {
      _chart = chart;
      AttachHandlers();
    }

    private void AttachHandlers()
    {
      // With a null chart no handler is attached, so chart commands are never read back.
      if (_chart != null)
      {
        _chart.InternalCommand += chart_InternalCommand;
      }
    }

    public double XAxisStep
    {
      set { _chart.AxisX.Step = value; }
    }

    public double YAxisMax
    {
      set { _chart.AxisY.Max = value; }
    }

    public double YAxisMin
    {
      set { _chart.AxisY.Min = value; }
    }

    private void AddLine(int axisId, double value, Color color, string text,
    bool textVisibility, int width, DashStyle style)
    {
      CustomGridLine customGridLine = new CustomGridLine
      {
        Value = value,
        Color = color,
        Text = text,
        Alignment = StringAlignment.Far,
        Width = width,
        Style = style,
        ShowText = textVisibility
      };
      // Axis id 0 puts the line on the Y axis; any other id, not just 1, puts it on the X axis.
      if (axisId == 0)
      {
        _chart.AxisY.CustomGridLines.Add(customGridLine);
      }
      else
        _chart.AxisX.CustomGridLines.Add(customGridLine);
    }

    public bool IgnoreUpdating { get; set; }

    /// <summary>
    /// Updates chart properties from the view options.
    /// </summary>
    public virtual void UpdateProperties(ViewOptions viewOptions)
    {
      // Either flag stops the update: IgnoreUpdating is set from outside, while
      // _suspendUpdateProperties is set only during the read-back.
      if (IgnoreUpdating) return;
      if (_suspendUpdateProperties) return;

      // The toolbar is hidden on every update, whatever the options say.
      _chart.ToolBar.Visible = false;
      _chart.LegendBox.Visible = viewOptions.Display.ChartShowLegend;
      _chart.DataGrid.Visible = viewOptions.Display.ChartShowTabularData;
      // Markers are rectangles when enabled and none otherwise; the read-back maps any shape other
      // than None to true.
      _chart.AllSeries.MarkerShape = viewOptions.Display.ChartShowMarkers ? MarkerShape.Rect : MarkerShape.None;
    }

    internal void AddLines(IEnumerable<SingleLine> listOfConstantLines)
    {
      // Both axes are cleared first, so the chart ends up with exactly the given lines; an empty
      // sequence just removes them all.
      ClearCustomGridLines();
      foreach (var singleLine in listOfConstantLines)
      {
        AddLine(singleLine.AxisID, singleLine.Value, singleLine.Color, singleLine.Text, singleLine.ShowText, singleLine.Width, singleLine.Style);
      }
    }

    /// <summary>
    /// the settings of Display needs to be updated from Chart
    /// this event processor is used if user changes setting in dockable bar
    /// manually on the GUI - so we need to read these changes into the Settings
    /// </summary>
    private void chart_InternalCommand(object sender, CommandUIEventArgs e)
    {
      // The read-back runs later through the GUI thread queue, not inside the chart's event
      // handler.
      GuiThreadQueue.Add(RetrievePropertiesFromChart, 2);
    }

    private void ClearCustomGridLines()
    {
      _chart.AxisY.CustomGridLines.Clear();
      _chart.AxisX.CustomGridLines.Clear();
    }

    private void RetrievePropertiesFromChart()
    {
      // Pending window messages are processed before the chart state is read.
      System.Windows.Forms.Application.DoEvents();
      var viewOptions = SettingsHelper<ViewOptions>.Current;
      // Both flags are raised before settings are written and cleared in finally, even if reading
      // the chart throws. The exception is logged, not rethrown. Legend visibility is not read
      // back.
      viewOptions.Display.SuspendDataChanged = true;
      _suspendUpdateProperties = true;
      try
      {
        viewOptions.Display.ChartShowTabularData = _chart.DataGrid.Visible;
        viewOptions.Display.ChartShowMarkers = _chart.AllSeries.MarkerShape != MarkerShape.None;
      }
      catch (Exception ex)
      {
        Log.WriteException(this, ex);
      }
      finally
      {
        _suspendUpdateProperties = false;
        viewOptions.Display.SuspendDataChanged = false;
      }
    }
  }
	
}
