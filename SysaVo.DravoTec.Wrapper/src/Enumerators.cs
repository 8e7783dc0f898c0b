using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Defines constants that specify the type of area and axes drawn on a 3D graph.
  /// </summary>
  public enum AxesStyle
  {
    /// <summary>
    /// Axis area and axis lines are not drawn.
    /// </summary>
    None = 0,
    /// <summary>
    /// 3D frame surrounds the display area. This surrounding frame is visible in side views.
    /// </summary>
    Frame3D = 1,
    /// <summary>
    /// Axis lines are extended across the display area creating a frame. This frame is visible
    /// in side views. Axis lines pass through the intersection points of the labels.
    /// </summary>
    Math = 2,
    /// <summary>
    /// 2D frame surrounds the display area. This surrounding frame is not visible in side views.
    /// </summary>
    FlatFrame = 3,
  }
  /// <summary>
  /// A delegate type for the Axis event.
  /// </summary>
  /// <param name="sender">The Axis object that raised the event.</param>
  /// <param name="e">The System.EventArgs.</param>
  public delegate void AxisEventHandler(object sender, AxisEventArgs e);
  /// <summary>
  /// Defines formats for the values in the axis.
  /// </summary>
  public enum AxisFormat
  {
    /// <summary>
    /// Same as General, displaying non-cluttered numbers with 12 significant digits.
    /// </summary>
    None = 0,
    /// <summary>
    /// Separators can appear at the groups of three digits.
    /// </summary>
    Number = 1,
    /// <summary>
    /// Formatted for currency, including the separators (commas) and the local currency sign.
    /// </summary>
    Currency = 2,
    /// <summary>
    /// Exponential format in the form: 0.0000000e+000.
    /// </summary>
    Scientific = 3,
    /// <summary>
    /// Multiplied by 100 and displayed with a percent symbol.
    /// </summary>
    Percentage = 4,
    /// <summary>
    /// Formats a date as the day, followed by the month and year. The shortest legal date is 1/1/100 and the longest is 12/31/9999.
    /// </summary>
    Date = 5,
    /// <summary>
    /// Full date format with day of the week.
    /// </summary>
    LongDate = 6,
    /// <summary>
    /// Formats the time as hours, minutes, and seconds with AM or PM as appropriate (12-hour format); or hours, minutes, and seconds (24-hour format).
    /// </summary>
    Time = 7,
    /// <summary>
    /// Has no summary; how it maps to the library's AxisFormat is up to EnumConverter.
    /// </summary>
    DateTime = 8,
  }
  /// <summary>
  /// Defines an enum constant that selects an Axis size type.
  /// </summary>
  [EnumRoot]
  public enum AxisItem
  {
    /// <summary>
    /// Selects Y axis. The size is computed using the minimum and maximum values of all the series and its ranges.
    /// </summary>
    Y = 0,
    /// <summary>
    /// Selects Y2 axis. The size is computed using the minimum and maximum values of all the series attached, and its ranges.
    /// </summary>
    Y2 = 1,
    /// <summary>
    /// Selects X axis. The size is computed using the point's index within each series and its ranges.
    /// </summary>
    X = 2,
    /// <summary>
    /// Selects X2 axis. The size is computed using the point's index of all the series attached, and its ranges.
    /// </summary>
    X2 = 3,
  }
  /// <summary>
  /// A delegate type for the AxisLabel event.
  /// </summary>
  /// <param name="sender">The Axis object that raised the event.</param>
  /// <param name="e">An AxisLabelEventArgs event argument containing AxisLabelEventArgs.Axis, AxisLabelEventArgs.Label and AxisLabelEventArgs.Handled.</param>
  public delegate void AxisLabelEventHandler(object sender, AxisLabelEventArgs e);
  /// <summary>
  /// Defines a value for the axis position.
  /// </summary>
  public enum AxisPosition
  {
    /// <summary>
    /// Lower bound.
    /// </summary>
    Near = 0,
    /// <summary>
    /// Centered.
    /// </summary>
    Center = 1,
    /// <summary>
    /// Higher bound.
    /// </summary>
    Far = 2,
  }
}
