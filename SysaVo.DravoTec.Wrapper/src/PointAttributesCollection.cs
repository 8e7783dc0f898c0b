using System;
using SysaVo.DravoTec.Wrapper.Internal;
using WinPointAttributesCollection = DravoTec.WinForms.PointAttributesCollection;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Defines a collection of point-specific attributes.
  /// </summary>
  public class PointAttributesCollection : RefBaseCollection<WinPointAttributesCollection, PointAttributes, global::DravoTec.WinForms.PointAttributes>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="PointAttributesCollection"/> class.
    /// </summary>
    /// <param name="collection">The collection.</param>
    public PointAttributesCollection(WinPointAttributesCollection collection)
      : base(collection)
    {
    }
    /// <summary>
    /// Gets or sets the attributes of the specified point.
    /// </summary>
    /// <value>
    /// This property is a Read/Write <see cref="PointAttributes"/> value.
    /// </value>
    public PointAttributes this[int series, int point]
    {
      get
      {
        // Each read wraps the point's attributes in a new wrapper object, so two reads return
        // different wrappers over the same underlying attributes.
        return new PointAttributes(m_object[series, point]);
      }
      set
      {
        // The value must be non-null, because its inner object is read directly.
        m_object[series, point] = value.DravoTec7Object;
      }
    }
    internal override PointAttributes CreateItem(global::DravoTec.WinForms.PointAttributes item)
    {
      return new PointAttributes(item);
    }
    protected override PointAttributes AddWrappedItem()
    {
      // Point attributes are addressed by series and point through the indexer, so adding one
      // without an address always throws.
      throw new OverflowException();
    }
  }
}
