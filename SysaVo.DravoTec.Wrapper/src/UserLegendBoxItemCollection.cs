using System;
using System.Collections.Generic;
using SysaVo.DravoTec.Wrapper.Internal;
using DravoTec.WinForms;
using WinUIUserLegendBoxItemCollection = DravoTec.WinForms.CustomLegendItemCollection;
using WinUIUserLegendBoxItem = DravoTec.WinForms.CustomLegendItem;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Defines a collection of <see cref="UserLegendBoxItem"/> objects.
  /// </summary>
  public sealed class UserLegendBoxItemCollection :
    RefBaseCollection<WinUIUserLegendBoxItemCollection, UserLegendBoxItem, WinUIUserLegendBoxItem>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UserLegendBoxItemCollection"/> class.
    /// </summary>
    /// <param name="collection">The collection.</param>
    public UserLegendBoxItemCollection(WinUIUserLegendBoxItemCollection collection)
      : base(collection)
    {
    }
    #region RefBaseCollection overrides
    protected override UserLegendBoxItem AddWrappedItem()
    {
      // The new wrapper's inner item is appended to the chart's custom items.
      UserLegendBoxItem retVal = new UserLegendBoxItem();
      m_object.Add(retVal.DravoTec7Object);
      return retVal;
    }
    internal override UserLegendBoxItem CreateItem(WinUIUserLegendBoxItem item)
    {
      return new UserLegendBoxItem(item);
    }
    #endregion
    /// <summary>
    /// Adds a new object to the UserLegendBoxItem collection.
    /// </summary>
    /// <param name="item">The item.</param>
    public void Add(UserLegendBoxItem item)
    {
      // Adds the caller's own underlying item, so later changes through that wrapper show in the
      // legend.
      m_object.Add(item.DravoTec7Object);
    }
    /// <summary>
    /// Determines whether this collection contains the specified item.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns>
    /// 	<c>true</c> if the collection contains the specified item; otherwise, <c>false</c>.
    /// </returns>
    public bool Contains(UserLegendBoxItem item)
    {
      // Lookups compare underlying items, so two wrappers over the same item count as the same
      // entry.
      return m_object.Contains(item.DravoTec7Object);
    }
    /// <summary>
    /// Returns the index of the located item.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns>The returned index or -1 if not found.</returns>
    public int IndexOf(UserLegendBoxItem item)
    {
      return m_object.IndexOf(item.DravoTec7Object);
    }
    /// <summary>
    /// Inserts an item to the collection at the specified index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="item">The item.</param>
    public void Insert(int index, UserLegendBoxItem item)
    {
      // The index follows the underlying collection's rules for its range.
      m_object.Insert(index, item.DravoTec7Object);
    }
    /// <summary>
    /// Removes the specified item.
    /// </summary>
    /// <param name="item">The item.</param>
    public void Remove(UserLegendBoxItem item)
    {
      m_object.Remove(item.DravoTec7Object);
    }
    /// <summary>
    /// Removes the item at a specified index.
    /// </summary>
    /// <param name="index">The index.</param>
    public void RemoveAt(int index)
    {
      m_object.RemoveAt(index);
    }
  }
}
