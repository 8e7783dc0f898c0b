using System;
using DravoTec.WinForms;
using SysaVo.DravoTec.Wrapper.Internal;
using WinPaneCollection = DravoTec.WinForms.PaneCollection;
using DravoTec.WinForms.Internal;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Defines a collection of <see cref="Pane"/> objects.
  /// </summary>
  public class PaneCollection : RefBaseCollection<WinPaneCollection, Pane, global::DravoTec.WinForms.Pane>
  {
    /// <summary>
    /// Held so every pane this collection wraps, whether new or existing, can be bound to the same
    /// chart through SetRelatedChart.
    /// </summary>
    private global::DravoTec.WinForms.Chart m_chart = null;
    /// <summary>
    /// Initializes a new instance of the <see cref="PaneCollection"/> class.
    /// </summary>
    /// <param name="collection">The collection.</param>
    /// <param name="chart">The chart.</param>
    public PaneCollection(WinPaneCollection collection, global::DravoTec.WinForms.Chart chart)
      : base(collection)
    {
      // The chart is required up front, because both AddWrappedItem and CreateItem hand it to each
      // wrapped pane.
      if (chart == null)
        throw new ArgumentNullException("chart");
      m_chart = chart;
    }
    #region RefBaseCollection overrides
    /// <summary>
    /// Adds the specified wrapped item.
    /// </summary>
    /// <returns></returns>
    protected override Pane AddWrappedItem()
    {
      // The related chart is set before the inner pane is added, so the wrapper is complete by the
      // time the underlying collection holds it.
      Pane retVal = new Pane();
      retVal.SetRelatedChart(m_chart);
      m_object.Add(retVal.DravoTec7Object);
      return retVal;
    }
    /// <summary>
    /// Creates the item.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns></returns>
    internal override Pane CreateItem(global::DravoTec.WinForms.Pane item)
    {
      Pane retVal = new Pane(item);
      retVal.SetRelatedChart(m_chart);
      return retVal;
    }
    #endregion
    /// <summary>
    /// Returns the zero-based index of the pane that contains the specified
    /// coordinates, or –1 if no pane contains the point.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public int HitTest(int x, int y)
    {
      // The underlying hit test returns a pane object, not an index, so the index is recovered by
      // comparing references while walking the collection.
      global::DravoTec.WinForms.Pane found = m_object.HitTest(x, y);
      if( found==null)
        return -1;
      int index=0;
      foreach (global::DravoTec.WinForms.Pane pane in m_object)
      {
        if (pane == found)
          return index;
        index++;
      }
      // Reached only if the hit pane is not in this collection; the caller still gets -1.
      return -1;
    }
  }
}
