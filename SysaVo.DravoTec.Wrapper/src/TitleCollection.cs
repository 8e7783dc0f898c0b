using DravoTec.WinForms;
using SysaVo.DravoTec.Wrapper.Internal;
using WinTitleCollection = DravoTec.WinForms.TitleCollection;
using WinTitleDockable = DravoTec.WinForms.TitleDockable;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Defines a collection of <see cref="TitleDockable"/> objects.
  /// </summary>
  public class TitleCollection : RefBaseDisplayCollection<WinTitleCollection, TitleDockable, WinTitleDockable>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TitleCollection"/> class.
    /// </summary>
    /// <param name="collection">The collection.</param>
    public TitleCollection(WinTitleCollection collection)
      : base(collection)
    {
    }
    #region RefBaseCollection overrides
    /// <summary>
    /// Adds the specified wrapped item.
    /// </summary>
    /// <returns></returns>
    protected override TitleDockable AddWrappedItem()
    {
      // The new title is created first, and its inner object is then appended to the chart's
      // titles.
      TitleDockable retVal = new TitleDockable();
      m_object.Add(retVal.DravoTec7Object);
      return retVal;
    }
    /// <summary>
    /// Creates the item.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns></returns>
    internal override TitleDockable CreateItem(WinTitleDockable item)
    {
      // Wraps an existing dockable title without copying it.
      return new TitleDockable(item);
    }
    #endregion
  }
}
