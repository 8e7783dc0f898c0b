using SysaVo.DravoTec.Wrapper.Internal;
using WinSeriesAttributesCollection = DravoTec.WinForms.SeriesAttributesCollection;
using WinSeriesAttributes = DravoTec.WinForms.SeriesAttributes;
using DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Defines a collection of <see cref="SeriesAttributes"/> objects.
  /// </summary>
  public class SeriesAttributesCollection : 
    RefBaseDisplayCollection<WinSeriesAttributesCollection, SeriesAttributes, WinSeriesAttributes>
  {
    /// <summary>
    /// Passed to every SeriesAttributes this collection creates, so chart-level properties work on
    /// each item.
    /// </summary>
    global::DravoTec.WinForms.Chart m_chart = null;
    /// <summary>
    /// Initializes a new instance of the <see cref="SeriesAttributesCollection"/> class.
    /// </summary>
    /// <param name="collection">The collection.</param>
    /// <param name="chart">The chart.</param>
    public SeriesAttributesCollection(WinSeriesAttributesCollection collection, global::DravoTec.WinForms.Chart chart)
      : base(collection)
    {
      m_chart = chart;
    }
    #region RefBaseCollection overrides
    /// <summary>
    /// Adds the specified wrapped item.
    /// </summary>
    /// <returns></returns>
    protected override SeriesAttributes AddWrappedItem()
    {
      // A new series wrapper and its inner object are created together, and the inner object is
      // then appended to the chart's series.
      SeriesAttributes retVal = new SeriesAttributes(m_chart);
      m_object.Add(retVal.DravoTec7Object);
      return retVal;
    }
    /// <summary>
    /// Creates the item.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns></returns>
    internal override SeriesAttributes CreateItem(WinSeriesAttributes item)
    {
      return new SeriesAttributes(item, m_chart);
    }
    #endregion
    /// <summary>
    /// Inserts the specified series attributes.
    /// </summary>
    /// <param name="seriesAttributes">The series attributes.</param>
    public void Add(SeriesAttributes seriesAttributes)
    {
      // Appends the caller's own underlying object; this does not check whether it is already in
      // the collection.
      m_object.Add(seriesAttributes.DravoTec7Object);
    }
  }
}
