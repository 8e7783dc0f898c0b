using WinTitleDockable = DravoTec.WinForms.TitleDockable;
using SysaVo.DravoTec.Wrapper.Internal;
using System.Drawing;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// This class represents a particular <see cref="Title"/> object that can be docked
  /// to a particular side of the Draw Area.
  /// </summary>
  public class TitleDockable : Title, IWrapperObject<WinTitleDockable>
  {
    /// <summary>
    /// A typed reference to the same object the base Title holds, kept so the dock properties need
    /// no cast.
    /// </summary>
    WinTitleDockable m_title;
    /// <summary>
    /// Initializes a new instance of the <see cref="TitleDockable"/> class.
    /// </summary>
    /// <param name="title">The title.</param>
    public TitleDockable(WinTitleDockable title)
      : base(title)
    {
      m_title = title;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="TitleDockable"/> class.
    /// </summary>
    public TitleDockable()
      : base(new WinTitleDockable())
    {
      // Here the base already created the dockable title, so the typed field is taken from it by a
      // cast.
      m_title = (WinTitleDockable)m_object;
    }
    #region IWrapperObject Members
    public WinTitleDockable DravoTec7Object
    {
      get { return m_title; }
    }
    #endregion
    /// <summary>
    /// Gets or sets the Side this title should dock.
    /// </summary>
    public DockArea DockArea
    {
      get
      {
        // The new DockArea is mapped to the wrapper's DockArea enum on read and write.
        return EnumConverter<DockArea, global::DravoTec.WinForms.DockArea>.ConvertToWrapper(m_title.Dock);
      }
      set
      {
        m_title.Dock = EnumConverter<DockArea, global::DravoTec.WinForms.DockArea>.ConvertFromWrapper(value);
      }
    }
    /// <summary>
    /// Gets or sets the Line Alignment (vertical alignment in case of dock areas <b>Left</b> and <b>Right</b>).
    /// </summary>
    public StringAlignment LineAlignment
    {
      get
      {
        return m_object.LineAlignment;
      }
      set
      {
        m_object.LineAlignment = value;
      }
    }
  }
}
