using DravoTec.WinForms;
using SysaVo.DravoTec.Wrapper.Internal;
using System.Drawing;
using WinCustomLegendItem = DravoTec.WinForms.CustomLegendItem;
using System.Drawing.Drawing2D;
using WinPointAttributes = DravoTec.WinForms.PointAttributes;
using WinMarkerShape = DravoTec.WinForms.MarkerShape;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Defines individual legend components.
  /// </summary>
  /// <remarks>
  /// The legend consists of individual legend components defined by the user, from one or
  /// more UserLegendBoxItem objects. In order to populate the <see cref="UserLegendBox"/> object,
  /// use <see cref="UserLegendBox.Item.Add"/> to add UserLegendBoxItem objects to the UserLegend collection.
  /// </remarks>
  public sealed class UserLegendBoxItem : WrapperObject<WinCustomLegendItem>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UserLegendBoxItem"/> class.
    /// </summary>
    /// <param name="item">The item.</param>
    public UserLegendBoxItem(WinCustomLegendItem item)
      : base(item)
    {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="UserLegendBoxItem"/> class.
    /// </summary>
    public UserLegendBoxItem()
      : this(new WinCustomLegendItem())
    {
    }
    /// <summary>
    /// Gets or sets the alternate color.
    /// </summary>
    /// <remarks>
    /// This color, defined by the UserLegendBoxItem, is used to fill in the banner at the top
    /// or right of the legend item. This color map in relative terms, if it is visualized as a
    /// gradient with the interval <see cref="AlternateColor"/>/<see cref="Color"/>.
    /// </remarks>
    /// <value>The color of the alternate.</value>
    public Color AlternateColor
    {
      get
      {
        // Each property reads and writes the underlying custom legend item directly.
        return m_object.AlternateColor;
      }
      set
      {
        m_object.AlternateColor = value;
      }
    }
    /// <summary>
    /// Gets or sets the point attributes.
    /// </summary>
    /// <value>The attributes.</value>
    public PointAttributes Attributes
    {
      get
      {
        // A new PointAttributes wrapper is returned on every read.
        return new PointAttributes(m_object.Attributes);
      }
      set
      {
        // The value must be non-null, because its inner object is read directly.
        m_object.Attributes = value.DravoTec7Object;
      }
    }
    /// <summary>
    /// Gets or sets the color of this drawing element's border.
    /// </summary>
    /// <remarks>
    /// This value is only significant if the <see cref="BorderEffect" /> is anything
    /// other than <see cref="Wrapper.BorderEffect.None" />.
    /// </remarks>
    /// <seealso cref="BorderEffect" />
    /// <value>The color of the border.</value>
    public Color BorderColor
    {
      get
      {
        // Border properties act on the item's Border object, which is shared with BorderEffect and
        // BorderWidth.
        return m_object.Border.Color;
      }
      set
      {
        m_object.Border.Color = value;
      }
    }
    /// <summary>
    /// Gets or sets the draw effect used when drawing the border for this legend item.
    /// </summary>
    /// <value>The border effect.</value>
    public BorderEffect BorderEffect
    {
      get
      {
        return EnumConverter<BorderEffect, global::DravoTec.WinForms.BorderEffect>.ConvertToWrapper(m_object.Border.Effect);
      }
      set
      {
        m_object.Border.Effect = EnumConverter<BorderEffect, global::DravoTec.WinForms.BorderEffect>.ConvertFromWrapper(value);
      }
    }
    /// <summary>
    /// Gets or sets the width (thickness) of the drawing element's border in pixels.
    /// </summary>
    /// <remarks>
    /// This value is only significant if the <see cref="BorderEffect"/> is anything
    /// other than <see cref="BorderEffect.None"/>.
    /// </remarks>
    public short BorderWidth
    {
      get
      {
        return m_object.Border.Width;
      }
      set
      {
        m_object.Border.Width = value;
      }
    }
    /// <summary>
    /// Gets or sets the color.
    /// </summary>
    /// <value>The color.</value>
    public Color Color
    {
      get
      {
        return m_object.Color;
      }
      set
      {
        m_object.Color = value;
      }
    }
    /// <summary>
    /// Gets or sets the key label.
    /// </summary>
    /// <value>The key label.</value>
    public string KeyLabel
    {
      get
      {
        // KeyLabel and Label both map to the same Text, so setting one also changes the other.
        return m_object.Text;
      }
      set
      {
        m_object.Text = value;
      }
    }
    /// <summary>
    /// Gets or sets the label associated with this UserLegendBoxItem.
    /// </summary>
    /// <value>The label.</value>
    public string Label
    {
      get
      {
        return m_object.Text;
      }
      set
      {
        m_object.Text = value;
      }
    }
    /// <summary>
    /// Accesses the Link object associated with this element.
    /// </summary>
    /// <value>The link.</value>
    public Link Link
    {
      get
      {
        return new Link(m_object.Link);
      }
    }
    /// <summary>
    /// Gets or sets the type of the marker.
    /// </summary>
    /// <value>The type of the marker.</value>
    public MarkerShape MarkerShape
    {
      get
      {
        // The marker shape is mapped between the wrapper and library enums on every access.
        return EnumConverter<MarkerShape, WinMarkerShape>.ConvertToWrapper(m_object.MarkerShape);
      }
      set
      {
        m_object.MarkerShape = EnumConverter<MarkerShape, WinMarkerShape>.ConvertFromWrapper(value);
      }
    }
    /// <summary>
    /// Gets or sets the fill pattern.
    /// </summary>
    /// <value>The HatchStyle pattern.</value>
    public HatchStyle Pattern
    {
      get
      {
        return m_object.Pattern;
      }
      set
      {
        m_object.Pattern = value;
      }
    }
    /// <summary>
    /// Gets or sets the associated picture.
    /// </summary>
    /// <remarks>
    /// The memory associated with a Picture, if any, is automatically released by the UserLegendBoxItem object
    /// when it gets destroyed (by the end of the chart lifecycle). Thus, you should always use static Picture resources
    /// by preference since they are better controlled by the lifecycle of the application.
    /// </remarks>
    /// <value>The image.</value>
    public Image Picture
    {
      get
      {
        return m_object.Picture;
      }
      set
      {
        m_object.Picture = value;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether if set to <b>true</b> will draw a line for this UserLegendBoxItem.
    /// </summary>
    /// <value><c>true</c> if [show line]; otherwise, <c>false</c>.</value>
    public bool ShowLine
    {
      get
      {
        return m_object.ShowLine;
      }
      set
      {
        m_object.ShowLine = value;
      }
    }
  }
}
