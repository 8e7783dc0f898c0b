using System;
using SysaVo.DravoTec.Wrapper.Internal;
using WinSeriesAttributes = DravoTec.WinForms.SeriesAttributes;
using DravoTec.WinForms;
using WinPointAttributes = DravoTec.WinForms.PointAttributes;
using System.Drawing;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Online and Design-time editing and operations upon an array of single-valued
  /// data to be represented in a certain <see cref="Wrapper.Gallery"/> type.
  /// This type inherits from the <see cref="PointAttributes"/> class.
  /// It is obtained calling the <see cref="SeriesAttributesCollection.this[Int32]"/> indexer with a
  /// integer greater or equal to 0.
  /// </summary>
  public class SeriesAttributes : PointAttributes, IWrapperObject<WinSeriesAttributes>
  {
    WinSeriesAttributes m_seriesAttributes;
    /// <summary>
    /// Needed by the SmoothFlags and YAxis properties, which work on the chart rather than on the
    /// series object.
    /// </summary>
    global::DravoTec.WinForms.Chart m_chart;
    /// <summary>
    /// Initializes a new instance of the <see cref="SeriesAttributes"/> class.
    /// </summary>
    /// <param name="seriesAttributes">The series attributes.</param>
    /// <param name="chart">The chart.</param>
    public SeriesAttributes(WinSeriesAttributes seriesAttributes, global::DravoTec.WinForms.Chart chart)
      : base(seriesAttributes)
    {
      m_seriesAttributes = seriesAttributes;
      m_chart = chart;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="SeriesAttributes"/> class.
    /// </summary>
    /// <param name="chart">The chart.</param>
    public SeriesAttributes(global::DravoTec.WinForms.Chart chart)
      : this(new WinSeriesAttributes(), chart)
    {
    }
    #region IWrapperObject Members
    public WinSeriesAttributes DravoTec7Object
    {
      get { return m_seriesAttributes; }
    }
    #endregion
    /// <summary>
    /// Gets or sets the gallery type used to represent the Series.
    /// </summary>
    public Gallery Gallery
    {
      get
      {
        return EnumConverter<Gallery, global::DravoTec.WinForms.Gallery>.ConvertToWrapper(m_seriesAttributes.Gallery);
      }
      set
      {
        m_seriesAttributes.Gallery = EnumConverter<Gallery, global::DravoTec.WinForms.Gallery>.ConvertFromWrapper(value);
      }
    }
    /// <summary>
    /// Gets or sets a string describing the Series.
    /// </summary>
    public string Legend
    {
      get
      {
        // The legacy Legend name maps onto the series' Text property.
        return m_seriesAttributes.Text;
      }
      set
      {
        m_seriesAttributes.Text = value;
      }
    }
    /// <summary>
    /// Gets or sets the number of data points by which to skip when using markers.
    /// </summary>
    public short MarkerStep
    {
      get
      {
        return m_seriesAttributes.MarkerStep;
      }
      set
      {
        m_seriesAttributes.MarkerStep = value;
      }
    }
    /// <summary>
    /// Gets or sets a value, see <see cref="Wrapper.SmoothFlags"/>.
    /// </summary>
    public SmoothFlags SmoothFlags
    {
      get
      {
        // The smoothing setting is read from a chart-level wrapper, so it applies to the whole
        // chart and not only to this series.
        return new Chart(m_chart, false).SmoothFlags;
      }
      set
      {
        new Chart(m_chart, false).SmoothFlags=value;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether to stack the Series visualization
    /// on the top of the previous visualized Series.
    /// </summary>
    public bool Stacked
    {
      get
      {
        return m_seriesAttributes.Stacked;
      }
      set
      {
        m_seriesAttributes.Stacked = value;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether this series is visible or not.
    /// </summary>
    /// <value></value>
    public bool Visible
    {
      get
      {
        return m_seriesAttributes.Visible;
      }
      set
      {
        m_seriesAttributes.Visible = value;
      }
    }
    /// <summary>
    /// Gets or sets a YAxis index (one of <see cref="AxisItem"/>, <b>AxisY</b> or <b>AxisY2</b>)
    /// that represents the Y axis for this Series.
    /// </summary>
    public YAxis YAxis
    {
      get
      {
        int index=0;
        // The value is the position, within the chart's axes, of the axis this series is attached
        // to.
        foreach (Axis axis in new AxisCollection(m_chart))
        {
          if (axis.DravoTec7Object == m_seriesAttributes.AxisY)
            return ((YAxis)index);
          index++;
        }
        // If no axis matches, the result is the axis count, which lies past the last valid index.
        return (YAxis)index;
      }
      set
      {
        // The indexer's value is used as an axis position, and the axis found there must be a Y
        // axis or the cast fails.
        Axis axis=new AxisCollection(m_chart)[(int)value];
        m_seriesAttributes.AxisY=(global::DravoTec.WinForms.AxisY)axis.DravoTec7Object;
      }
    }
    /// <summary>
    /// Draws the marker.
    /// </summary>
    /// <param name="g">The g.</param>
    /// <param name="pt">The point.</param>
    /// <param name="item">The item.</param>
    /// <param name="radius">The radius.</param>
    /// <param name="drawLine">if set to <c>true</c> [draw line].</param>
    public void DrawMarker(Graphics g, Point pt, int item, int radius, bool drawLine)
    {
      throw new NotImplementedException("Method DrawMarker in SeriesAttributes not implemented");
    }
  }
}
