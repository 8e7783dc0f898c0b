using System;
using SysaVo.DravoTec.Wrapper.Internal;
using WinCustomPaintEventArgs = DravoTec.WinForms.CustomPaintEventArgs;
using System.Drawing;

namespace SysaVo.DravoTec.Wrapper
{
  /// <summary>
  /// Provides data for the WH event.
  /// </summary>
  public class WHEventArgs : EventArgs, IWrapperObject<WinCustomPaintEventArgs>
  {
    /// <summary>
    /// The WH event is backed by the library's custom-paint event args.
    /// </summary>
    WinCustomPaintEventArgs m_args = null;
    /// <summary>
    /// Initializes a new instance of the <see cref="WHEventArgs"/> class.
    /// </summary>
    /// <param name="args">The args.</param>
    public WHEventArgs(WinCustomPaintEventArgs args)
    {
      m_args = args;
    }
    #region IWrapperObject Members
    public WinCustomPaintEventArgs DravoTec7Object
    {
      get { return m_args; }
    }
    #endregion
    /// <summary>
    /// Gets the Graphics object on which you could draw your own graphical elements.
    /// </summary>
    public Graphics Graphics
    {
      get
      {
        // This Graphics belongs to the paint call and is valid only while the handler runs.
        return m_args.Graphics;
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether the event has been handled.
    /// </summary>
    /// <remarks>
    /// Read/Write property <b>Handled</b> indicates whether the event has been handled already.
    /// Since several event handler to the same event could be defined, this property could be used
    /// to determine that a previous event handler already took care of the event, thus avoiding
    /// to take further operations. If you handle this event, you must set this property to
    /// <b>true</b>. This property is <b>false</b> otherwise.
    /// </remarks>
    public bool Handled
    {
      get
      {
        return m_args.Handled;
      }
      set
      {
        // Setting this writes straight through to the chart's own event args.
        m_args.Handled = value;
      }
    }
    /// <summary>
    /// Gets the height in pixels of the graphical surface where this event has happened.
    /// </summary>
    public int Height
    {
      get
      {
        return m_args.Height;
      }
    }
    /// <summary>
    /// Gets the width in pixels of the graphical surface where this event has happened.
    /// </summary>
    public int Width
    {
      get
      {
        return m_args.Width;
      }
    }
  }
}
