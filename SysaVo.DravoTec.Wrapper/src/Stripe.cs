using System;
using System.Collections.Generic;
using SysaVo.DravoTec.Wrapper.Internal;
using System.Drawing;
using WinAxisSection = DravoTec.WinForms.AxisSection;
using WinChart = DravoTec.WinForms.Chart;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Represents a colored band drawn across the plot area over a range of an axis.
  /// </summary>
  public class Stripe : WrapperObject<WinAxisSection>
  {
    /// <summary>
    /// Needed to search the chart's axes, because a stripe does not record which axis holds it.
    /// </summary>
    WinChart m_chart;
    /// <summary>
    /// Initializes a new instance of the <see cref="Stripe"/> class.
    /// </summary>
    /// <param name="section">The axis section.</param>
    /// <param name="chart">The chart.</param>
    public Stripe(WinAxisSection section, WinChart chart)
      : base(section)
    {
      m_chart = chart;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Stripe"/> class.
    /// </summary>
    /// <param name="chart">The chart.</param>
    public Stripe(WinChart chart)
      : this(new WinAxisSection(), chart)
    {
      // A fresh section starts with both its grids hidden, so that it draws only as a coloured
      // band.
      m_object.Grids.Minor.Visible = false;
      m_object.Grids.Major.Visible = false;
    }
    /// <summary>
    /// Gets or sets the index of the axis that holds this stripe, or -1 if none does.
    /// </summary>
    private int RelatedAxisIndex
    {
      get
      {
        int index = 0;
        // A linear search over every axis and every section, comparing references; the index is
        // the position within the axis collection.
        foreach (Axis axis in new AxisCollection(m_chart))
        {
          foreach (WinAxisSection section in axis.DravoTec7Object.Sections)
          {
            if (DravoTec7Object == section)
              return index;
          }
          index++;
        }
        return -1;
      }
      set
      {
        // The stripe is removed from its current axis before being added to the new one, so it
        // never belongs to both. With no current axis the index is -1 and nothing is removed.
        int current = RelatedAxisIndex;
        if (current >= 0)
          GetAxis(current).DravoTec7Object.Sections.Remove(DravoTec7Object);
        GetAxis(value).DravoTec7Object.Sections.Add(DravoTec7Object);
      }
    }
    private Axis GetAxis(int index)
    {
      return new AxisCollection(m_chart)[index];
    }
    /// <summary>
    /// Gets or sets the axis this stripe is attached to.
    /// </summary>
    public AxisItem Axis
    {
      get
      {
        // The index is cast to AxisItem, which depends on the axis collection's order matching Y,
        // Y2, X, X2; -1 gives a value outside the enum.
        return (AxisItem)RelatedAxisIndex;
      }
      set
      {
        RelatedAxisIndex = (int)value;
      }
    }
    /// <summary>
    /// Gets or sets the stripe color.
    /// </summary>
    public Color Color
    {
      get
      {
        return m_object.BackColor;
      }
      set
      {
        m_object.BackColor = value;
      }
    }
    /// <summary>
    /// Gets or sets the value where the stripe starts.
    /// </summary>
    public double From
    {
      get
      {
        return m_object.From;
      }
      set
      {
        m_object.From = value;
      }
    }
    /// <summary>
    /// Accesses the Link object associated with this stripe.
    /// </summary>
    public Link Link
    {
      get
      {
        // Each read returns a new Link wrapper over the same underlying link.
        return new Link(m_object.Link);
      }
    }
    /// <summary>
    /// Gets or sets the point associated with this stripe.
    /// </summary>
    public int Point
    {
      get
      {
        return m_object.Point;
      }
      set
      {
        m_object.Point = value;
      }
    }
    /// <summary>
    /// Gets or sets the series associated with this stripe.
    /// </summary>
    public int Series
    {
      get
      {
        return m_object.Series;
      }
      set
      {
        m_object.Series = value;
      }
    }
    /// <summary>
    /// Gets or sets the value where the stripe ends.
    /// </summary>
    public double To
    {
      get
      {
        return m_object.To;
      }
      set
      {
        m_object.To = value;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether this stripe is visible.
    /// </summary>
    public bool Visible
    {
      get
      {
        throw new NotImplementedException("Property Visible in Stripe not implemented");
      }
      set
      {
        throw new NotImplementedException("Property Visible in Stripe not implemented");
      }
    }
  }
}
