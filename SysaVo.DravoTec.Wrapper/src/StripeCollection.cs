using System;
using DravoTec.WinForms;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Represents a collection of <see cref="Stripe"/> objects.
  /// </summary>
  public class StripeCollection : AxisSectionBaseCollection<Stripe>
  {
    /// <summary>
    /// Used both to gather the existing stripes and to attach new ones.
    /// </summary>
    global::DravoTec.WinForms.Chart m_chart;
    /// <summary>
    /// Initializes a new instance of the <see cref="StripeCollection"/> class.
    /// </summary>
    /// <param name="chart">The chart.</param>
    public StripeCollection(global::DravoTec.WinForms.Chart chart)
    {
      m_chart = chart;
      // The wrapper list is filled once, here, from every axis; sections that AxisSection.IsStripe
      // rejects are left out.
      foreach (Axis axis in new AxisCollection(m_chart))
      {
        foreach (global::DravoTec.WinForms.AxisSection section in axis.DravoTec7Object.Sections)
        {
          if (AxisSection.IsStripe(section))
          {
            m_collection.Add(new Stripe(section, m_chart));
          }
        }
      }
    }
    #region AxisSectionBaseCollection overrides
    /// <summary>
    /// Adds the specified wrapped item.
    /// </summary>
    /// <returns></returns>
    protected override Stripe AddWrappedItem()
    {
      Stripe retVal = new Stripe(m_chart);
      // A new stripe always goes on the primary Y axis; its Axis property can move it later.
      m_chart.AxisY.Sections.Add(retVal.DravoTec7Object);
      // The local list is kept in step with the chart by hand, because this collection does not
      // read the chart again after construction.
      m_collection.Add(retVal);
      return retVal;
    }
    /// <summary>
    /// A stripe may sit on any axis, so it is removed from each.
    /// </summary>
    protected override void RemoveFromAxis(global::DravoTec.WinForms.AxisSection section)
    {
      foreach (Axis axis in new AxisCollection(m_chart))
        axis.DravoTec7Object.Sections.Remove(section);
    }
    #endregion
    /// <summary>
    /// Inserts a <see cref="Stripe"/> object in the StripeCollection, before the
    /// stripe to which the given positional index refers.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="stripe">The stripe.</param>
    public void Insert(int index, Stripe stripe)
    {
      throw new NotImplementedException("Method Insert in StripeCollection not implemented");
    }
  }
}
