/*
 * Wraps a library Pane, reading bounds, proportion, separation and title from it. Inside color and
 * inside back object come from a chart wrapper built over the chart attached by SetRelatedChart.
 */
using DravoTec.WinForms;
using SysaVo.DravoTec.Wrapper.Internal;
using SysaVo.DravoTec.Wrapper.Base;
using System.Drawing;

namespace SysaVo.DravoTec.Wrapper
{
  public class Pane : WrapperObject<global::DravoTec.WinForms.Pane>
  {
    private global::DravoTec.WinForms.Chart m_chart;

    public Pane(global::DravoTec.WinForms.Pane pane) : base(pane) {}
    /// <summary>
    /// Starts with a fresh library Pane of its own.
    /// </summary>
    public Pane() : base(new global::DravoTec.WinForms.Pane()) {}

      internal void SetRelatedChart(global::DravoTec.WinForms.Chart chart)
    {
      m_chart = chart;
    }
    
    /// <summary>
    /// Creates a new Chart wrapper on every call, passing false as its bool, so nothing is kept
    /// between calls.
    /// </summary>
    private Chart GetChart()
    {
      return new Chart(m_chart, false);
    }

    #region Overridden properties from ChartBase
    public Rectangle Bounds
    {
      get
      {
        return m_object.BoundingRectangle;
      }
    }
    #endregion

    #region Properties from IChart3DPart
    /// <summary>
    /// These act on the chart set by SetRelatedChart, not on the pane itself.
    /// </summary>
    public IAdornment InsideBackObject
    {
      get { return GetChart().InsideBackObject; }
      set {GetChart().InsideBackObject = value; }
    }

    public Color InsideColor
    {
      get
      {
          return GetChart().InsideColor;
      }
      set
      {
        GetChart().InsideColor = value;
      }
    }

    public int Proportion
    {
      get { return (int)m_object.Proportion; }
      set { m_object.Proportion = value; }
    }

    
    public int Separation
    {
      get { return m_object.Separation; }
      set { m_object.Separation = value; }
    }

    #endregion

    #region Properties from IChartPartTitle
    public Title Title
    {
      get
      {
        // Each read builds a new Title wrapper over the pane's title, and the setter casts the
        // wrapper back to the library type.
        return new Title(m_object.Title);
      }
      set
      {
        m_object.Title = (global::DravoTec.WinForms.Title)value;
      }
    }
    #endregion

  }
}
