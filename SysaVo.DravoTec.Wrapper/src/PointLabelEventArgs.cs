using System;
using SysaVo.DravoTec.Wrapper.Internal;
using WinPointLabelEventArgs = DravoTec.WinForms.PointLabelEventArgs;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Provides data for the PointLabel event.
  /// </summary>
  public class PointLabelEventArgs : EventArgs, IWrapperObject<WinPointLabelEventArgs>
  {
    /// <summary>
    /// Event data is read from and written to these args, so changes to Handled or Label reach the
    /// chart's own event.
    /// </summary>
    WinPointLabelEventArgs m_args;
    /// <summary>
    /// Kept only so that the Axis property can build an Axis wrapper tied to this chart.
    /// </summary>
    global::DravoTec.WinForms.Chart m_chart;
    /// <summary>
    /// Initializes a new instance of the <see cref="PointLabelEventArgs"/> class.
    /// </summary>
    /// <param name="args">The args.</param>
    /// <param name="chart">The chart.</param>
    public PointLabelEventArgs(WinPointLabelEventArgs args, global::DravoTec.WinForms.Chart chart)
    {
      m_args = args;
      m_chart = chart;
    }
    #region IWrapperObject Members
    public WinPointLabelEventArgs DravoTec7Object
    {
      get { return m_args; }
    }
    #endregion
    /// <summary>
    /// Gets the axis that is being rendered.
    /// </summary>
    public Axis Axis
    {
      get
      {
        // A new Axis wrapper is built on every read.
        return new Axis(m_args.Axis, m_chart);
      }
    }
    /// <summary>
    /// Indicates that the label has already been corrected, and that all operations on this event are concluded.
    /// </summary>
    public bool Handled
    {
      get
      {
        return m_args.Handled;
      }
      set
      {
        m_args.Handled = value;
      }
    }
    /// <summary>
    /// String corresponding to the Axis Label (read/write).
    /// </summary>
    public string Label
    {
      get
      {
        // The legacy Label name maps onto the new args' Text property.
        return m_args.Text;
      }
      set
      {
        m_args.Text = value;
      }
    }
    /// <summary>
    /// Zero-based absolute index of the point being labeled.
    /// </summary>
    public int Point
    {
      get
      {
        return m_args.Point;
      }
    }
    /// <summary>
    /// Zero-based index of the Series being rendered.
    /// </summary>
    public int Series
    {
      get
      {
        return m_args.Series;
      }
    }
  }
}
