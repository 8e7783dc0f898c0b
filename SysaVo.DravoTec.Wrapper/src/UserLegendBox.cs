using SysaVo.DravoTec.Wrapper.Internal;
using DravoTec.WinForms;
using DravoTec.WinForms.Internal;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Defines the content, layout and presentation of a legend based on user-defined content.
  /// </summary>
  /// <remarks>
  /// The UserLegendBox should be used to define a completely customizable legend box.
  /// The legend can be populated with as few or as many entries as needed. The <see "LegendAppearance"/>
  /// object contains a default legend box that's suitable for showing legend entries created from <see "PointAttributes"/> objects.
  /// The UserLegendBox object should be used when you need to specify, for example, legend band labels for scale coloring
  /// or for visual "pasting" features.
  /// </remarks>
  public sealed class UserLegendBox : LegendBoxBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UserLegendBox"/> class.
    /// </summary>
    /// <param name="chart">The chart.</param>
    public UserLegendBox(global::DravoTec.WinForms.Chart chart)
      : base(LegendBoxContext.CustomLegend, chart)
    {
    }
    /// <summary>
    /// Gets a value indicating whether labels are automatically created when used with the <b>ContouringPalette</b> drawing mode.
    /// Always <b>true</b>; setting this property has no effect.
    /// </summary>
    /// <value>Always <b>true</b>.</value>
    public bool AutoContourLabels
    {
      get
      {
        // A constant: the setter below ignores whatever it is given.
        return true;
      }
      set
      {
      }
    }
    /// <summary>
    /// Gets a value indicating whether the legend is continuous.
    /// Always <b>true</b>; setting this property has no effect.
    /// </summary>
    /// <value>Always <b>true</b>.</value>
    public bool Continuous
    {
      get
      {
        return true;
      }
      set
      {
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether this intance has no items.
    /// </summary>
    /// <value><b>true</b> if this instance is empty; otherwise, <b>false</b>.</value>
    public bool IsEmpty
    {
      get
      {
        // Empty means the legend has no custom items.
        return m_object.CustomItems.Count == 0;
      }
      set
      {
        // Only true has an effect, clearing all items; false leaves the items as they are.
        if (value)
          m_object.CustomItems.Clear();
      }
    }
    /// <summary>
    /// Gets or sets the <see cref="UserLegendBoxItem"/> objects.
    /// </summary>
    /// <value>The item.</value>
    public UserLegendBoxItemCollection Item
    {
      get
      {
        // Each read builds a new collection wrapper over the same custom items.
        return new UserLegendBoxItemCollection(m_object.CustomItems);
      }
    }
    /// <summary>
    /// Gets a value indicating whether the <see cref="PointAttributes"/> object is displayed as markers.
    /// Always <b>true</b>; setting this property has no effect.
    /// </summary>
    /// <value>Always <b>true</b>.</value>
    public bool ShowMarkers
    {
      get
      {
        return true;
      }
      set
      {
      }
    }
    /// <summary>
    /// Clears the dynamically added items to get rid of any previously added user entries.
    /// </summary>
    public void Clear()
    {
      m_object.CustomItems.Clear();
    }
  }
}
